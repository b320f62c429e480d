/*
 * One nomination: a nominee, a points value and an optional award; it has no id of its own, and
 * AfterActionReport holds a list of them.
 */
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class HopPointNomination
{
    public Ref<DiscordUser>? Nominee { get; set; }

    public int Points { get; set; }

    public Ref<Award>? Award { get; set; }
}
