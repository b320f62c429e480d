// Part of the stand-in server: awards, hop types, ranks and ships.
using FENRADEX.Rhodius.Domain;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

public static class Catalogues
{
    public static void MapCatalogues(this WebApplication app)
    {
        app.MapCrud<Award>("Award", Herald, Recruitment);
        app.MapCrud<HopType>("HopType", Herald, Recruitment);
        app.MapCrud<Ship>("Ship", Herald, Recruitment);
    }
}
