/*
 * A course made of an ordered list of segments, an optional exam, a links tab of string key-value
 * pairs, and a rank requirement held both as a Rank Ref and a plain number.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class Course : Entity
{
    public string? Name { get; set; }

    public string? Description { get; set; }

    public Ref<Rank>? RankOrderRequirement { get; set; }

    public int RankOrderRequirementValue { get; set; }

    public Ref<Exam>? Exam { get; set; }

    public List<CourseSegment> CourseSegments { get; set; } = [];

    public string? LinksTabTitle { get; set; }

    public string? LinksTabDescription { get; set; }

    public List<KeyValuePair<string, string>> Links { get; set; } = [];
}
