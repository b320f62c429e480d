// Part of the stand-in server: awards, hop types, ranks and ships.
using FENRADEX.Rhodius.Domain;
using GoLive.Saturn.Data.Entities;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

/// <summary>A ship taken out of the catalogue: it leaves the lists, but Get still finds it for the fleets that hold it.</summary>
public class DeletedShip : Entity;

public static class Catalogues
{
    public static void MapCatalogues(this WebApplication app)
    {
        var store = app.Services.GetRequiredService<Store>();
        app.MapCrud<Award>("Award", Herald, Recruitment);
        app.MapCrud<HopType>("HopType", Herald, Recruitment);
        app.MapCrud<Rank>("Rank", Recruitment, Recruitment, ranks => ranks.OrderBy(r => r.RankOrder));
        app.MapCrud<Ship>("Ship", Herald, Recruitment, ships => ships.Where(s => store.Get<DeletedShip>(s.Id) == null), skip: "Delete");
        app.MapPost("/api/Ship/Delete/{id}", (string id) => { store.Save(new DeletedShip { Id = id }); }).RequireAuthorization(Recruitment);
    }
}
