/*
 * The gap to the next rank: both ranks, the points and hops outstanding, the outstanding exams as
 * full Exam objects, free-text extra requirements, and the eligibility result.
 */
using FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Shared;

public class PromotionRequirements
{
    public Rank? CurrentRank { get; set; }

    public Rank? NextRank { get; set; }

    public int PointsOutstanding { get; set; }

    public int HopsOutstanding { get; set; }

    public List<Exam>? ExamsOutstanding { get; set; }

    public string? AdditionalRequirements { get; set; }

    public bool Eligible { get; set; }
}
