// Part of the stand-in server: the candidate's application and the admin's exam-attempt review.
using System.Security.Claims;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

/// <summary>An "announce outstanding" press on an undecided attempt (the real server posts it to Discord).</summary>
public class Announcement : Entity
{
    public string AttemptId { get; set; } = "";
    public string ById { get; set; } = "";
    public DateTime On { get; set; }
}

public static class Applications
{
    /// <summary>The name of the exam whose attempts are the applications; made on first need.</summary>
    public const string ApplicationExamName = "Application";

    /// <summary>The body of Application/DecideApplication (the client's DecideApplication carries nothing).</summary>
    public record Decide(bool? Decision, string? DecisionExplanation, string? Explanation);

    public static void MapApplications(this WebApplication app)
    {
        foreach (var area in new[] { "Candidate", "Application" })
        {
            var group = app.MapGroup($"/api/{area}").RequireAuthorization();
            group.MapPost("SubmitApplication", (ExamAttemptInput input, ClaimsPrincipal principal, Store store, IConfiguration configuration) =>
            {
                if (store.Caller(principal) is not { } caller) return Results.Unauthorized();
                var questions = Questions(configuration);
                var answers = questions.ToDictionary(q => q.Text!, q => input.Answers?.FirstOrDefault(a => a.Text == q.Text)?.Answer ?? "");
                if (answers.Values.Any(string.IsNullOrWhiteSpace)) return Results.BadRequest("Every question needs an answer.");
                lock (store.Sync)
                {
                    if (Latest(store, caller.Id!) is { } latest && latest.Decision != false) return Results.Conflict("An application is already pending or accepted.");
                    var attempt = store.Save(new ExamAttempt
                    {
                        User = new Ref<DiscordUser>(caller.Id), Exam = new Ref<Exam>(ApplicationExam(store, configuration).Id),
                        TakenOn = DateTime.UtcNow, Answers = answers
                    });
                    return store.Out(attempt);
                }
            });
        }

        app.MapGet("/api/Candidate/GetApplicationQuestions", (IConfiguration configuration, Store store) => store.Out(new ExamAttemptInput
        {
            Answers = Questions(configuration).Select(q => new QuestionAnswer
            {
                Text = q.Text, FreeEntry = q.FreeEntry, TextArea = q.TextArea, PrefixFreeEntry = q.PrefixFreeEntry, Choices = q.Choices, Answer = ""
            }).ToList()
        })).RequireAuthorization();
        app.MapGet("/api/Application/GetApplicationQuestions", (IConfiguration configuration, Store store) => store.Out(Questions(configuration))).RequireAuthorization();

        // None without an application; else the caller's latest one: undecided, refused or accepted.
        app.MapGet("/api/Candidate/GetApplicationStatus", (ClaimsPrincipal principal, Store store) => store.Out(new ApplicationStatus
        {
            Status = Latest(store, principal.FindFirstValue("sub")) switch
            {
                null => ApplicationStatusStatus.None,
                { Decision: null } => ApplicationStatusStatus.Pending,
                { Decision: false } => ApplicationStatusStatus.Rejected,
                _ => ApplicationStatusStatus.Accepted
            }
        })).RequireAuthorization();

        app.MapGet("/api/Application/GetUndecidedApplications", (Store store) =>
            store.Out(store.All<ExamAttempt>().Where(a => IsApplication(store, a) && a.Decision is null).OrderBy(a => a.TakenOn).ToList()))
            .RequireAuthorization(Recruitment);

        app.MapPost("/api/Application/DecideApplication/{id}", (string id, Decide body, ClaimsPrincipal principal, Store store, Accounts accounts) =>
        {
            if (body.Decision is not { } decision) return Results.BadRequest("A decision is needed.");
            lock (store.Sync)
            {
                if (store.Get<ExamAttempt>(id) is not { } attempt || !IsApplication(store, attempt)) return Results.NotFound();
                attempt.DecisionExplanation = body.DecisionExplanation ?? body.Explanation;
                return store.Out(Decided(attempt, decision, principal, store, accounts));
            }
        }).RequireAuthorization(Recruitment);

        app.MapCrud<ExamAttempt>("ExamAttempt", Recruitment, Recruitment, l => l.OrderByDescending(a => a.TakenOn), skip: ["Save", "Update"]);
        var attempts = app.MapGroup("/api/ExamAttempt").RequireAuthorization(Recruitment);

        // The taker's record stays as stored; a new decision is stamped with the caller as reviewer and now.
        foreach (var verb in new[] { "Save", "Update" })
            attempts.MapPost(verb, (ExamAttempt item, ClaimsPrincipal principal, Store store, Accounts accounts) =>
            {
                lock (store.Sync)
                {
                    if (store.Get<ExamAttempt>(item.Id) is not { } stored) return Results.NotFound();
                    (item.User, item.Exam, item.TakenOn, item.Answers, item.IncorrectAnswers, item.Reviewer, item.DecidedOn) =
                        (stored.User, stored.Exam, stored.TakenOn, stored.Answers, stored.IncorrectAnswers, stored.Reviewer, stored.DecidedOn);
                    if (item.Decision is { } decision && (stored.Reviewer is null || decision != stored.Decision))
                        return store.Out(Decided(item, decision, principal, store, accounts));
                    return store.Out(store.Save(item));
                }
            });

        attempts.MapGet("ForcePass/{id}", (string id, ClaimsPrincipal principal, Store store, Accounts accounts) =>
        {
            lock (store.Sync)
                return store.Get<ExamAttempt>(id) is { } attempt ? store.Out(Decided(attempt, true, principal, store, accounts)) : Results.NotFound();
        });

        attempts.MapGet("RecalculateClosure/{id}", (string id, Store store, Accounts accounts) =>
        {
            lock (store.Sync)
            {
                if (store.Get<ExamAttempt>(id) is not { } attempt) return Results.NotFound();
                Close(attempt, store, accounts);
                return Results.Ok();
            }
        });

        attempts.MapGet("Announce/{id}", (string id, ClaimsPrincipal principal, Store store) =>
        {
            if (store.Get<ExamAttempt>(id) is null) return Results.NotFound();
            store.Save(new Announcement { AttemptId = id, ById = principal.FindFirstValue("sub") ?? "", On = DateTime.UtcNow });
            return Results.Ok();
        });
    }

    private static List<Question> Questions(IConfiguration configuration) =>
        configuration.GetSection("StandIn:ApplicationQuestions").Get<List<Question>>() ?? [];

    private static Exam ApplicationExam(Store store, IConfiguration configuration)
    {
        lock (store.Sync)
            return store.All<Exam>().FirstOrDefault(e => e.Name == ApplicationExamName)
                ?? store.Save(new Exam { Name = ApplicationExamName, Version = 1, RequiresManualApproval = true, Questions = Questions(configuration) });
    }

    private static bool IsApplication(Store store, ExamAttempt attempt) => store.Get<Exam>(attempt.Exam?.Id)?.Name == ApplicationExamName;

    /// <summary>Whether an application of the user's was accepted, which made them a Herald.</summary>
    public static bool Accepted(Store store, string userId) =>
        store.All<ExamAttempt>().Any(a => a.User?.Id == userId && a.Decision == true && IsApplication(store, a));

    private static ExamAttempt? Latest(Store store, string? userId) =>
        store.All<ExamAttempt>().Where(a => a.User?.Id == userId && IsApplication(store, a)).MaxBy(a => a.TakenOn);

    private static ExamAttempt Decided(ExamAttempt attempt, bool decision, ClaimsPrincipal principal, Store store, Accounts accounts)
    {
        attempt.Decision = decision;
        attempt.Reviewer = new Ref<DiscordUser>(principal.FindFirstValue("sub"));
        attempt.DecidedOn = DateTime.UtcNow;
        store.Save(attempt);
        Close(attempt, store, accounts);
        return attempt;
    }

    /// <summary>What a pass closes: an accepted application makes its user a Herald (the next renew-token carries it).
    /// A course whose exam this is completes on its own, as Courses reads the passes when it lists them.</summary>
    private static void Close(ExamAttempt attempt, Store store, Accounts accounts)
    {
        if (attempt.Decision == true && attempt.User?.Id is { } userId && IsApplication(store, attempt))
            accounts.Roles.GetOrAdd(userId, _ => []).Add(Herald);
    }
}
