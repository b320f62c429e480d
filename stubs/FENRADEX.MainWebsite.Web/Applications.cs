// Part of the stand-in server: the candidate's application and the admin's exam-attempt review.
namespace FENRADEX.MainWebsite.Web;

public static class Applications
{
    public static void MapApplications(this WebApplication app)
    {
    }
}
