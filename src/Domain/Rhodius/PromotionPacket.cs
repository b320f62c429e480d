/*
 * A promotion packet for one user, moving from a current to a next rank, with points, hop count
 * and a time, plus a reviewer, explanation and decision date; Decision is a nullable bool, so it
 * has three states.
 */
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class PromotionPacket : Entity
{
    public Ref<DiscordUser>? User { get; set; }

    public Ref<Rank>? CurrentRank { get; set; }

    public Ref<Rank>? NextRank { get; set; }

    public int Points { get; set; }

    public int Hops { get; set; }

    public DateTime DateTime { get; set; }

    public Ref<DiscordUser>? Reviewer { get; set; }

    public bool? Decision { get; set; }

    public string? DecisionExplanation { get; set; }

    public DateTime? DecidedOn { get; set; }
}
