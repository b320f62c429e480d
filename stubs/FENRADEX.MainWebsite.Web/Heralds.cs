// Part of the stand-in server: heralds, fleets and the Discord tools.
using System.Security.Claims;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

/// <summary>A member's ship as stored: the client's FleetShip plus its owner, which the client never sees.</summary>
public class OwnedFleetShip : FleetShip
{
    public string OwnerId { get; set; } = "";
}

public static class Heralds
{
    public static void MapHeralds(this WebApplication app)
    {
        app.MapCrud<DiscordUser>("Herald", Recruitment, Recruitment, skip: ["Populate", "Save", "Add", "Update", "Delete"]);
        var herald = app.MapGroup("/api/Herald").RequireAuthorization(Recruitment);
        herald.MapPost("Populate", (List<string>? ids, Store store) =>
            store.Out((ids ?? []).Select(store.Get<DiscordUser>).OfType<DiscordUser>().ToList()));
        // Only the points and the rank are the site's own; the rest comes from Discord.
        herald.MapPost("Save", (DiscordUser? item, Store store) =>
        {
            lock (store.Sync)
            {
                if (store.Get<DiscordUser>(item?.Id) is not { } user) return Results.NotFound();
                user.Points = item!.Points;
                user.Rank = string.IsNullOrEmpty(item.Rank?.Id) ? null : new Ref<Rank>(item.Rank.Id);
                return store.Out(user);
            }
        });
        herald.MapPost("SetPoints/{id}", (string id, int? points, Store store) =>
        {
            lock (store.Sync)
            {
                if (store.Get<DiscordUser>(id) is not { } user) return Results.NotFound();
                user.Points = points ?? 0;
                return store.Out(user);
            }
        });
        // Discord is the settings file here: its users and roles are read again, keeping their points and ranks,
        // and the Herald role of an accepted application.
        herald.MapGet("RefreshDiscord", (Accounts accounts, Store store) =>
        {
            lock (store.Sync)
                foreach (var user in accounts.Users())
                {
                    store.Save(Accounts.ToDiscordUser(user, store.Get<DiscordUser>(user.Id)));
                    accounts.Roles[user.Id] = user.Roles.Concat(Applications.Accepted(store, user.Id) ? [Herald] : []).ToHashSet();
                }
            return Results.Ok();
        });
        herald.MapGet("VisitAlternativeSite1", (HttpRequest request) =>
            Results.Json($"{request.Scheme}://{request.Host}/stand-in/alternative-site-1"));
        app.MapGet("/stand-in/alternative-site-1", () => Results.Content(
            "<!DOCTYPE html><html><head><title>Alternative site #1 (stand-in)</title></head><body><h1>Alternative site #1</h1><p>The stand-in's page for the site the Discord tools link to.</p></body></html>",
            "text/html"));
        // The settings (the stand-in's Discord) are the only thing held from outside: read them afresh.
        app.MapGet("/api/__builtin/__clearcache", (IConfiguration configuration) =>
        {
            ((IConfigurationRoot)configuration).Reload();
            return Results.Ok();
        }).RequireAuthorization(Recruitment);

        var fleet = app.MapGroup("/api/FleetShip");
        static List<FleetShip> Fleet(Store store, string? userId) =>
            store.All<FleetShip>().Where(s => ((OwnedFleetShip)s).OwnerId == userId).ToList();
        fleet.MapGet("GetFleet", (ClaimsPrincipal caller, Store store) => store.Out(Fleet(store, caller.FindFirstValue("sub"))))
            .RequireAuthorization(Herald);
        fleet.MapGet("GetFleetForUser/{userId}", (string userId, Store store) => store.Out(Fleet(store, userId)))
            .RequireAuthorization(Recruitment);
        fleet.MapGet("Get/{id}", (string id, ClaimsPrincipal caller, Store store) =>
            store.Get<FleetShip>(id) is OwnedFleetShip ship && (ship.OwnerId == caller.FindFirstValue("sub") || caller.IsInRole(Recruitment))
                ? store.Out<FleetShip>(ship) : Results.NotFound()).RequireAuthorization(Herald);
        // A new ship belongs to the caller; a stored one may be changed only by its owner.
        fleet.MapPost("Save", (OwnedFleetShip item, ClaimsPrincipal caller, Store store) =>
        {
            item.OwnerId = caller.FindFirstValue("sub")!;
            item.Ship = string.IsNullOrEmpty(item.Ship?.Id) ? null : new Ref<Ship>(item.Ship.Id);
            lock (store.Sync)
            {
                if (store.Get<FleetShip>(item.Id) is OwnedFleetShip stored && stored.OwnerId != item.OwnerId) return Results.Forbid();
                return store.Out(store.Save<FleetShip>(item));
            }
        }).RequireAuthorization(Herald);
        fleet.MapDelete("DeleteShip/{id}", (string id, ClaimsPrincipal caller, Store store) =>
        {
            lock (store.Sync)
            {
                if (store.Get<FleetShip>(id) is not OwnedFleetShip ship) return Results.NotFound();
                if (ship.OwnerId != caller.FindFirstValue("sub")) return Results.Forbid();
                store.Delete<FleetShip>(id);
                return Results.Ok();
            }
        }).RequireAuthorization(Herald);
    }
}
