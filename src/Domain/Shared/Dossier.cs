/*
 * A member's record in one object: the user, their next rank with the hops and points still
 * needed, flags for promotion eligibility and the latest packet, and lists of completed courses,
 * exams and hops, plus awards.
 */
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;

namespace FENRADEX.MainWebsite.Web.Shared;

public class Dossier
{
    public DiscordUser? CurrentUser { get; set; }

    public Rank? NextRank { get; set; }

    public int HopsRequiredForNextRank { get; set; }

    public int PointsNeededForNextRank { get; set; }

    public bool EligibleForPromotion { get; set; }

    public bool HasLatestPacket { get; set; }

    public List<CourseEnrollmentDTO>? CompletedCourses { get; set; }

    public List<ExamAttemptLimited>? CompletedExams { get; set; }

    public List<HopLimited2>? CompletedHops { get; set; }

    public List<AwardedAwardLimitedDto>? Awards { get; set; }
}
