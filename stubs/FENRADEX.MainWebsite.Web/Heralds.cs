// Part of the stand-in server: heralds, fleets and the Discord tools.
namespace FENRADEX.MainWebsite.Web;

public static class Heralds
{
    public static void MapHeralds(this WebApplication app)
    {
    }
}
