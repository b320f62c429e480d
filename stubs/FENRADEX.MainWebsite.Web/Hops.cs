// Part of the stand-in server: hops, after-action reports and close-out.
using System.Security.Claims;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

/// <summary>A hop's advertisement; in production it is a Discord post.</summary>
public class HopAdvert : Entity
{
    public string HopId { get; set; } = "";
    public DateTime On { get; set; }
}

public static class Hops
{
    private static readonly string[] AarState = [nameof(Hop.AARSubmitStarted), nameof(Hop.AARSubmitFinished), nameof(Hop.CompanyCommanderReviewed)];

    public static void MapHops(this WebApplication app)
    {
        app.MapCrud<Hop>("Hop", Recruitment, Recruitment, l => l.OrderByDescending(h => h.HopDateTime), skip: ["Save", "Add", "Update", "Delete"]);
        app.MapCrud<AfterActionReport>("AfterActionReport", Recruitment, Recruitment, skip: ["GetPaged", "Save", "Add", "Update"]);

        var hop = app.MapGroup("/api/Hop");
        var admin = app.MapGroup("/api").RequireAuthorization(Recruitment);
        foreach (var verb in new[] { "Save", "Update", "Add" })
            admin.MapPost($"Hop/{verb}", (Hop item, Store store) => SaveHop(item, verb == "Add", store));
        admin.MapPost("Hop/Delete/{id}", (string id, Store store) =>
        {
            lock (store.Sync)
            {
                store.Delete<Hop>(id);
                foreach (var aar in ReportsFor(id, store)) store.Delete<AfterActionReport>(aar.Id!);
            }
        });
        admin.MapGet("Hop/AdvertiseHop/{id}", (string id, Store store) =>
        {
            if (store.Get<Hop>(id) is null) return Results.NotFound();
            store.Save(new HopAdvert { HopId = id, On = DateTime.UtcNow });
            return Results.Ok();
        });
        admin.MapPost("Hop/AddVerifiedAttendee/{id}", (string id, string? userId, Store store) =>
        {
            lock (store.Sync)
            {
                if (store.Get<Hop>(id) is not { } stored) return Results.NotFound();
                if (store.Get<DiscordUser>(userId) is null) return Results.BadRequest(new { error = "Unknown user" });
                if (stored.AARSubmitStarted) return Results.Conflict(new { error = "An AAR has started: the attendees are fixed." });
                stored.VerifiedMembersAttended ??= [];
                if (stored.VerifiedMembersAttended.All(r => r.Id != userId)) stored.VerifiedMembersAttended.Add(new Ref<DiscordUser>(userId));
                return store.Out(stored);
            }
        });
        admin.MapGet("Hop/GetAARForHop/{id}", (string id, ClaimsPrincipal principal, Store store) =>
        {
            if (store.Get<Hop>(id) is not { } stored || store.Caller(principal) is not { } caller) return Results.NotFound();
            return store.Out(ReportsFor(id, store).FirstOrDefault(a => a.User?.Id == caller.Id) ?? new AfterActionReport
            {
                Hop = new Ref<Hop>(id), User = new Ref<DiscordUser>(caller.Id),
                Nominations = (stored.VerifiedMembersAttended ?? []).Select(r => new HopPointNomination { Nominee = new Ref<DiscordUser>(r.Id) }).ToList()
            });
        });
        admin.MapPost("Hop/SubmitPoints/{id}", (string id, List<HopPointNomination>? nominations, Store store) => CloseOut(id, nominations, store));

        hop.MapGet("GetPagedLimited", (int? page, bool? previous, Store store) =>
        {
            var now = DateTime.UtcNow;
            var hops = store.All<Hop>();
            var list = previous == true
                ? hops.Where(h => h.HopDateTime < now).OrderByDescending(h => h.HopDateTime)
                : hops.Where(h => h.HopDateTime >= now).OrderBy(h => h.HopDateTime);
            return store.Out(Store.Page(list.Select(Limited), page, null));
        }).RequireAuthorization(Herald);
        hop.MapGet("GetLimited/{id}", (string id, Store store) =>
            store.Get<Hop>(id) is { } stored ? store.Out(Limited(stored)) : Results.NotFound()).RequireAuthorization(Herald);

        admin.MapGet("AfterActionReport/GetPaged", (int? page, int? pageSize, string? filter, Store store) =>
        {
            var reports = store.All<AfterActionReport>()
                .Select(a => (report: a, hop: store.Get<Hop>(a.Hop?.Id)))
                .Where(p => string.IsNullOrWhiteSpace(filter) || p.hop?.Title?.Contains(filter, StringComparison.OrdinalIgnoreCase) == true)
                .OrderByDescending(p => p.hop?.HopDateTime).Select(p => p.report);
            return store.Out(Store.Page(reports, page, pageSize));
        });
        foreach (var verb in new[] { "Save", "Update", "Add" })
            admin.MapPost($"AfterActionReport/{verb}", (AfterActionReport item, ClaimsPrincipal principal, Store store) => SaveReport(item, principal, store));
        admin.MapGet("AfterActionReport/GetAARsForHop/{id}", (string id, Store store) => store.Out(ReportsFor(id, store)));
        admin.MapPost("AfterActionReport/CloseOutHop/{id}", (string id, List<HopPointNomination>? nominations, Store store) => CloseOut(id, nominations, store));
    }

    private static List<AfterActionReport> ReportsFor(string hopId, Store store) =>
        store.All<AfterActionReport>().Where(a => a.Hop?.Id == hopId).ToList();

    private static HopLimited Limited(Hop h) => new()
    {
        Id = h.Id, Title = h.Title, HopDateTime = h.HopDateTime, BriefingDateTime = h.BriefingDateTime, ClosedDateTime = h.ClosedDateTime,
        DiscordMuster = h.DiscordMuster, MusterLocation = h.MusterLocation, CantonmentLocation = h.CantonmentLocation,
        BriefingLocation = h.BriefingLocation, Description = h.Description, Assets = h.Assets, Notes = h.Notes
    };

    private static IEnumerable<string?> Ids(List<Ref<DiscordUser>>? refs) => (refs ?? []).Select(r => r.Id).Order();

    /// <summary>Saves the editable fields; the AAR state stays the server's, and the attendees are fixed once an AAR has started.</summary>
    private static IResult SaveHop(Hop item, bool add, Store store)
    {
        lock (store.Sync)
        {
            var stored = add ? null : store.Get<Hop>(item.Id);
            if (stored is null)
            {
                if (add) item.Id = null;
                item.AARSubmitStarted = item.AARSubmitFinished = false;
                item.CompanyCommanderReviewed = null;
            }
            else if (stored.AARSubmitStarted && !Ids(stored.VerifiedMembersAttended).SequenceEqual(Ids(item.VerifiedMembersAttended)))
                return Results.Conflict(new { error = "An AAR has started: the attendees are fixed." });
            return store.Out(store.Save(item, AarState));
        }
    }

    /// <summary>One report per hop and user (the caller); the first starts the hop's AAR, and it is finished once every commander has reported.</summary>
    private static IResult SaveReport(AfterActionReport item, ClaimsPrincipal principal, Store store)
    {
        lock (store.Sync)
        {
            if (store.Get<Hop>(item.Hop?.Id) is not { } hop || store.Caller(principal) is not { } caller)
                return Results.BadRequest(new { error = "Unknown hop" });
            var reports = ReportsFor(hop.Id!, store);
            item.Id = reports.FirstOrDefault(a => a.User?.Id == caller.Id)?.Id;
            item.Hop = new Ref<Hop>(hop.Id);
            item.User = new Ref<DiscordUser>(caller.Id);
            item.Nominations ??= [];
            store.Save(item);
            var reported = reports.Select(a => a.User?.Id).Append(caller.Id).ToHashSet();
            hop.AARSubmitStarted = true;
            hop.AARSubmitFinished = (hop.Commanders ?? []).All(c => reported.Contains(c.Id));
            return store.Out(item);
        }
    }

    /// <summary>Gives each nominee the points, records the hop result (and award) for the dossier, and marks the hop reviewed; a later close-out of the same hop replaces the earlier one.</summary>
    private static IResult CloseOut(string hopId, List<HopPointNomination>? nominations, Store store)
    {
        lock (store.Sync)
        {
            if (store.Get<Hop>(hopId) is not { } hop) return Results.NotFound();
            foreach (var earlier in store.All<HopResult>().Where(r => r.HopId == hopId))
            {
                if (store.Get<DiscordUser>(earlier.UserId) is { } user) user.Points -= earlier.Points;
                store.Delete<HopResult>(earlier.Id!);
            }
            var now = DateTime.UtcNow;
            foreach (var nominee in (nominations ?? []).Where(n => n.Nominee?.Id != null).GroupBy(n => n.Nominee!.Id!))
            {
                if (store.Get<DiscordUser>(nominee.Key) is not { } user) continue;
                var points = nominee.Sum(n => n.Points);
                user.Points += points;
                store.Save(new HopResult { HopId = hopId, UserId = user.Id!, Points = points, AwardId = nominee.Select(n => n.Award?.Id).FirstOrDefault(a => a != null), On = now });
            }
            hop.AARSubmitFinished = true;
            hop.CompanyCommanderReviewed = now;
            return Results.Ok();
        }
    }
}
