/*
 * A rank: EnjinId, its RankOrder position, name, prefix and colour, and what it requires in total
 * points, total hops, exams by Ref and free-text other requirements.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class Rank : Entity
{
    public int EnjinId { get; set; }

    public int RankOrder { get; set; }

    public string? Name { get; set; }

    public string? Prefix { get; set; }

    public string? Colour { get; set; }

    public int TotalPointsRequired { get; set; }

    public int TotalHopsRequired { get; set; }

    public List<Ref<Exam>>? ExamsRequired { get; set; }

    public string? OtherRequirementsForPromotion { get; set; }
}
