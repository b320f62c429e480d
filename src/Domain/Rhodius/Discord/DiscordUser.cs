/*
 * A Discord member: the 64-bit Discord id, join time, four separate optional name fields, a points
 * total and a Ref to their rank.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain.Discord;

public class DiscordUser : Entity
{
    public long DiscordId { get; set; }

    public DateTime? JoinedAt { get; set; }

    public string? Nickname { get; set; }

    public string? DisplayName { get; set; }

    public string? GlobalName { get; set; }

    public string? Username { get; set; }

    public int Points { get; set; }

    public Ref<Rank>? Rank { get; set; }
}
