// Part of the stand-in server: courses and enrolments.
namespace FENRADEX.MainWebsite.Web;

public static class Courses
{
    public static void MapCourses(this WebApplication app)
    {
    }
}
