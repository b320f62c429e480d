// Part of the stand-in server: the dossier and promotion packets.
namespace FENRADEX.MainWebsite.Web;

public static class Dossier
{
    public static void MapDossier(this WebApplication app)
    {
    }
}
