/*
 * A hop with its UTC start, briefing and closing times, muster, cantonment and briefing places,
 * descriptive text, a points range, commanders and verified attendees as user Refs, its HopType,
 * and after-action-report progress flags.
 */
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class Hop : Entity
{
    public string? Title { get; set; }

    /// <summary>In UTC.</summary>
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

    /// <summary>
    /// HopLimited copies none of the fields from here down, so points, people, hop type and report
    /// state never reach it.
    /// </summary>
    public int LowerRangePoints { get; set; }

    public int HigherRangePoints { get; set; }

    public List<Ref<DiscordUser>>? Commanders { get; set; }

    public List<Ref<DiscordUser>>? VerifiedMembersAttended { get; set; }

    public Ref<HopType>? HopType { get; set; }

    public bool AARSubmitStarted { get; set; }

    public bool AARSubmitFinished { get; set; }

    public DateTime? CompanyCommanderReviewed { get; set; }
}
