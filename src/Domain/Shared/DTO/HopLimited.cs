/*
 * Exactly the hop fields copied by name from Hop, running from title and times through the places
 * to description, assets and notes; a field added to Hop stays out unless it is added here as
 * well.
 */
namespace FENRADEX.MainWebsite.Web.Shared.DTO;

/// <summary>The public part of a hop.</summary>
public class HopLimited
{
    public string? Id { get; set; }

    public string? Title { get; set; }

    public DateTime HopDateTime { get; set; }

    public DateTime? BriefingDateTime { get; set; }

    public DateTime? ClosedDateTime { get; set; }

    public string? DiscordMuster { get; set; }

    public string? MusterLocation { get; set; }

    public string? CantonmentLocation { get; set; }

    public string? BriefingLocation { get; set; }

    public string? Description { get; set; }

    public string? Assets { get; set; }

    public string? Notes { get; set; }
}
