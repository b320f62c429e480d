/*
 * One part of a course: title, video URL and text contents.
 */
namespace FENRADEX.Rhodius.Domain;

public class CourseSegment
{
    public string? Title { get; set; }

    public string? VideoURL { get; set; }

    public string? Contents { get; set; }
}
