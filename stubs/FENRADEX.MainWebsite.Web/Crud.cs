// Part of the stand-in server: the endpoints every area shares (Get, GetPaged, Save, Add, Update, Delete, Populate).
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.MainWebsite.Web;

public static class Crud
{
    /// <summary>Maps /api/{area}/... for <typeparamref name="T"/>; the reads need <paramref name="readRole"/>, the writes <paramref name="writeRole"/>; routes in <paramref name="skip"/> are left to the area.</summary>
    public static void MapCrud<T>(this WebApplication app, string area, string readRole, string writeRole,
        Func<IEnumerable<T>, IEnumerable<T>>? order = null, string[]? keep = null, params string[] skip) where T : Entity
    {
        var group = app.MapGroup($"/api/{area}");
        keep ??= [];
        void Map(string name, string role, Func<RouteGroupBuilder, RouteHandlerBuilder> map)
        {
            if (!skip.Contains(name)) map(group).RequireAuthorization(role);
        }

        Map("Get", readRole, g => g.MapGet("Get/{id}", (string id, Store store) => store.Out(store.Get<T>(id))));
        Map("GetPaged", readRole, g => g.MapGet("GetPaged", (int? page, int? pageSize, string? filter, Store store) =>
            store.Out(Store.Page((order ?? (l => l))(store.All<T>()), page, pageSize, filter))));
        Map("Populate", readRole, g => g.MapPost("Populate", (List<string> ids, Store store) =>
            store.Out(ids.Select(store.Get<T>).OfType<T>().ToList())));
        foreach (var verb in new[] { "Save", "Add", "Update" })
            Map(verb, writeRole, g => g.MapPost(verb, (T item, Store store) => store.Out(store.Save(item, keep))));
        Map("Delete", writeRole, g => g.MapPost("Delete/{id}", (string id, Store store) => store.Delete<T>(id)));
    }
}
