// Part of the stand-in server: hops, after-action reports and close-out.
namespace FENRADEX.MainWebsite.Web;

public static class Hops
{
    public static void MapHops(this WebApplication app)
    {
    }
}
