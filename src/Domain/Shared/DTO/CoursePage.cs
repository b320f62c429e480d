/*
 * A user's courses: enrolled and completed enrolments, plus the available courses in the short
 * Course_Limited form.
 */
using FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Shared.DTO;

public class CoursePage
{
    public List<CourseEnrollmentDTO>? EnrolledCourses { get; set; }

    public List<Course_Limited>? AvailableCourses { get; set; }

    public List<CourseEnrollmentDTO>? CompletedCourses { get; set; }
}
