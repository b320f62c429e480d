/*
 * A ship type: name, manufacturer and role, SCU as a decimal, Crew as text rather than a number,
 * and mining and stealth flags.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class Ship : Entity
{
    public string? Name { get; set; }

    public string? Manufacturer { get; set; }

    public string? Role { get; set; }

    public decimal SCU { get; set; }

    public string? Crew { get; set; }

    public bool Mining { get; set; }

    public bool Stealth { get; set; }
}
