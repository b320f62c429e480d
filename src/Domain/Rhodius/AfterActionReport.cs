/*
 * A user's report on a hop: free notes plus point nominations, with the hop and the user held as
 * Refs.
 */
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class AfterActionReport : Entity
{
    public Ref<Hop>? Hop { get; set; }

    public Ref<DiscordUser>? User { get; set; }

    public string? Notes { get; set; }

    public List<HopPointNomination>? Nominations { get; set; }
}
