/*
 * A ship in a fleet: its own name, three flags and a Ref to its Ship.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class FleetShip : Entity
{
    public string? ShipName { get; set; }

    public bool IsDSL { get; set; }

    public bool IsPSV { get; set; }

    public bool PurchasedInGame { get; set; }

    public Ref<Ship>? Ship { get; set; }
}
