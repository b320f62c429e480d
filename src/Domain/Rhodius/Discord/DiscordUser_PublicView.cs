/*
 * A user reduced to nothing but a display name.
 */
namespace FENRADEX.Rhodius.Domain.Discord;

public class DiscordUser_PublicView
{
    public string? DisplayName { get; set; }
}
