// Part of the stand-in server: exams: authoring, taking and grading.
namespace FENRADEX.MainWebsite.Web;

public static class Exams
{
    public static void MapExams(this WebApplication app)
    {
    }
}
