/*
 * An enrolment with the course's name and description copied in; CoursePage uses this one shape
 * for both enrolled and completed lists.
 */
namespace FENRADEX.MainWebsite.Web.Shared.DTO;

public class CourseEnrollmentDTO
{
    public string? Id { get; set; }

    public string? CourseId { get; set; }

    public string? CourseItemName { get; set; }

    public string? CourseItemDescription { get; set; }

    public DateTime DateEnrolled { get; set; }

    public DateTime? DateCompleted { get; set; }
}
