// Part of the stand-in server: the dossier and promotion packets.
using System.Security.Claims;
using System.Text.Json;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

public static class Dossier
{
    /// <summary>Shown as the current rank of a user who has none, and as the next rank above the top one in the promotion requirements; not a stored rank.</summary>
    private static Rank NoRank => new() { Name = "None" };

    public static void MapDossier(this WebApplication app)
    {
        var dossier = app.MapGroup("/api/Dossier");
        dossier.MapGet("GetDossier", (ClaimsPrincipal principal, Store store) =>
        {
            if (store.Caller(principal) is not { } user) return Results.Unauthorized();
            var p = Progress(store, user);
            var me = JsonSerializer.Deserialize<DiscordUser>(JsonSerializer.Serialize(user))!;
            if (me.Rank?.Id == null) me.Rank = new Ref<Rank>(NoRank);
            return store.Out(new Shared.Dossier
            {
                // The dossier carries no next rank above the top one.
                CurrentUser = me, NextRank = p.Requirements.NextRank.Id == null ? null : p.Requirements.NextRank,
                HopsRequiredForNextRank = Math.Max(0, p.Requirements.HopsOutstanding),
                PointsNeededForNextRank = Math.Max(0, p.Requirements.PointsOutstanding),
                EligibleForPromotion = p.Requirements.Eligible, HasLatestPacket = p.Packets.Count > 0,
                CompletedCourses = Courses.EnrollmentDtos(store, user.Id!, true),
                CompletedExams = store.All<ExamAttempt>().Where(a => a.User?.Id == user.Id).OrderByDescending(a => a.TakenOn).Take(20)
                    .Select(a => new ExamAttemptLimited { Id = a.Id, ExamItemName = store.Get<Exam>(a.Exam?.Id)?.Name, Decision = a.Decision, TakenOn = a.TakenOn }).ToList(),
                CompletedHops = HopsOf(store, user.Id).Take(20).ToList(),
                Awards = ResultsOf(store, user.Id).Where(h => h.Result.AwardId != null).Take(20)
                    .Select(h => new AwardedAwardLimitedDto { Name = store.Get<Award>(h.Result.AwardId)?.Name, AwardedOn = h.Result.On, HopName = h.Hop?.Title }).ToList()
            });
        }).RequireAuthorization(Herald);

        dossier.MapGet("GetPromotionRequirements", (ClaimsPrincipal principal, Store store) =>
            store.Caller(principal) is { } user ? store.Out(Progress(store, user).Requirements) : Results.Unauthorized()).RequireAuthorization(Herald);

        dossier.MapGet("SubmitPromotionPacket", (ClaimsPrincipal principal, Store store) =>
        {
            lock (store.Sync)
            {
                if (store.Caller(principal) is not { } user) return Results.Unauthorized();
                var p = Progress(store, user);
                if (!p.Requirements.Eligible) return Results.BadRequest("Not eligible for promotion, or a packet awaits a decision");
                return store.Out(store.Save(new PromotionPacket
                {
                    User = new Ref<DiscordUser>(user.Id), CurrentRank = user.Rank?.Id == null ? new Ref<Rank>(NoRank) : new Ref<Rank>(user.Rank.Id),
                    NextRank = new Ref<Rank>(p.Requirements.NextRank!.Id), Points = user.Points, Hops = p.Hops, DateTime = DateTime.UtcNow
                }));
            }
        }).RequireAuthorization(Herald);

        dossier.MapGet("GetLatestPromotionPacket", (ClaimsPrincipal principal, Store store) =>
            store.Caller(principal) is { } user ? store.Out(PacketsOf(store, user.Id).FirstOrDefault()) : Results.Unauthorized()).RequireAuthorization(Herald);

        dossier.MapGet("GetDossierHopsForUser/{userId}", (string userId, int? page, Store store) =>
            store.Out(Store.Page(HopsOf(store, userId), page, 20)))
            .RequireAuthorization(Recruitment);

        app.MapCrud<PromotionPacket>("PromotionPacket", Recruitment, Recruitment, l => l.OrderByDescending(p => p.DateTime), skip: ["Save", "Update"]);
        foreach (var verb in new[] { "Save", "Update" })
            app.MapPost($"/api/PromotionPacket/{verb}", (PromotionPacket item, ClaimsPrincipal principal, Store store) =>
            {
                lock (store.Sync)
                {
                    if (store.Get<PromotionPacket>(item.Id) is not { } packet) return Results.NotFound();
                    if (packet.Decision != null) return Results.Conflict("This packet has already been decided");
                    packet.DecisionExplanation = item.DecisionExplanation;
                    if (item.Decision is { } granted)
                    {
                        packet.Decision = granted;
                        packet.Reviewer = new Ref<DiscordUser>(store.Caller(principal)?.Id);
                        packet.DecidedOn = DateTime.UtcNow;
                        if (granted && store.Get<DiscordUser>(packet.User?.Id) is { } user) user.Rank = new Ref<Rank>(packet.NextRank?.Id);
                    }
                    return store.Out(packet);
                }
            }).RequireAuthorization(Recruitment);
    }

    private record Standing(PromotionRequirements Requirements, int Hops, List<PromotionPacket> Packets);

    /// <summary>Where the user stands against the next rank: the next higher RankOrder than theirs, or the lowest one when they have no rank.</summary>
    private static Standing Progress(Store store, DiscordUser user)
    {
        var current = store.Get<Rank>(user.Rank?.Id);
        var next = store.All<Rank>().Where(r => current == null || r.RankOrder > current.RankOrder).MinBy(r => r.RankOrder);
        var hops = ResultsOf(store, user.Id).Count();
        var passed = store.All<ExamAttempt>().Where(a => a.User?.Id == user.Id && a.Decision == true).Select(a => a.Exam?.Id).ToHashSet();
        var exams = (next?.ExamsRequired ?? []).Where(e => !passed.Contains(e.Id)).Select(e => store.Get<Exam>(e.Id)).OfType<Exam>().ToList();
        var packets = PacketsOf(store, user.Id).ToList();
        var requirements = new PromotionRequirements
        {
            CurrentRank = current ?? NoRank, NextRank = next ?? NoRank,
            PointsOutstanding = (next?.TotalPointsRequired ?? 0) - user.Points, HopsOutstanding = (next?.TotalHopsRequired ?? 0) - hops,
            ExamsOutstanding = exams, AdditionalRequirements = next?.OtherRequirementsForPromotion
        };
        requirements.Eligible = next != null && requirements.PointsOutstanding <= 0 && requirements.HopsOutstanding <= 0 && exams.Count == 0
            && !packets.Any(p => p.Decision == null);
        return new Standing(requirements, hops, packets);
    }

    /// <summary>The user's hop results (what hop close-outs leave), newest first, with their hops.</summary>
    private static IEnumerable<(HopResult Result, Hop? Hop)> ResultsOf(Store store, string? userId) =>
        store.All<HopResult>().Where(r => r.UserId == userId).Select(r => (r, store.Get<Hop>(r.HopId))).OrderByDescending(h => h.Item2?.HopDateTime ?? h.r.On);

    private static IEnumerable<HopLimited2> HopsOf(Store store, string? userId) => ResultsOf(store, userId)
        .Select(h => new HopLimited2 { Id = h.Result.HopId, Title = h.Hop?.Title, HopDateTime = h.Hop?.HopDateTime ?? h.Result.On, PointsAwarded = h.Result.Points });

    private static IEnumerable<PromotionPacket> PacketsOf(Store store, string userId) =>
        store.All<PromotionPacket>().Where(p => p.User?.Id == userId).OrderByDescending(p => p.DateTime);
}
