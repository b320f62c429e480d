// Part of the stand-in server: exams: authoring, taking and grading.
using System.Security.Claims;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using static FENRADEX.MainWebsite.Web.StandInServer;

namespace FENRADEX.MainWebsite.Web;

/// <summary>The graded share of an attempt (0 to 1), kept beside the attempt under its id, since ExamAttempt has no field for it.</summary>
public class ExamScore : Entity
{
    public float CorrectPercentage { get; set; }
}

public static class Exams
{
    public static void MapExams(this WebApplication app)
    {
        app.MapCrud<Exam>("Exam", Recruitment, Recruitment);
        var group = app.MapGroup("/api/Exam");

        group.MapGet("GetEligibleExams", (ClaimsPrincipal user, Store store) =>
        {
            var caller = store.Caller(user)!;
            return store.Out(store.All<Exam>()
                .Where(e => e.Name != Applications.ApplicationExamName && RankAllows(store, caller, e) && !Passed(store, caller.Id, e.Id) && AttemptsLeft(store, caller.Id, e) != 0)
                .Select(e => new Exam { Id = e.Id, Version = e.Version, Name = e.Name }).ToList());
        }).RequireAuthorization(Herald);

        group.MapGet("GetExamAttempts", (ClaimsPrincipal user, Store store) =>
        {
            var caller = store.Caller(user)!;
            return store.Out(store.All<ExamAttempt>().Where(a => a.User?.Id == caller.Id).OrderByDescending(a => a.TakenOn)
                .Select(a => Limited(store, a)).ToList());
        }).RequireAuthorization(Herald);

        group.MapGet("GetExamQuestions/{id}", (string id, ClaimsPrincipal user, Store store) =>
            Refusal(store, store.Caller(user)!, store.Get<Exam>(id)) ?? store.Out(Questions(store.Get<Exam>(id)!, null)))
            .RequireAuthorization();

        group.MapPost("SubmitExamAttempt/{id}", (string id, ExamAttemptInput input, ClaimsPrincipal user, Store store) =>
        {
            lock (store.Sync)
            {
                var caller = store.Caller(user)!;
                var exam = store.Get<Exam>(id);
                if (Refusal(store, caller, exam) is { } refusal) return refusal;
                var attempt = new ExamAttempt
                {
                    User = new Ref<DiscordUser>(caller.Id), Exam = new Ref<Exam>(exam!.Id), TakenOn = DateTime.UtcNow,
                    Answers = new(), IncorrectAnswers = new(), ShowDecision = !exam.RequiresManualApproval
                };
                int graded = 0, correct = 0;
                foreach (var answer in input.Answers ?? [])
                {
                    if (answer.Text is null) continue;
                    attempt.Answers[answer.Text] = answer.Answer ?? "";
                    // Free entry, and choices with no correct one set, are left to the reviewer.
                    var question = exam.Questions.FirstOrDefault(q => q.Text == answer.Text);
                    if (question is null || question.FreeEntry || string.IsNullOrEmpty(question.CorrectChoice)) continue;
                    graded++;
                    if (string.Equals(answer.Answer, question.CorrectChoice, StringComparison.InvariantCultureIgnoreCase)) correct++;
                    else attempt.IncorrectAnswers[answer.Text] = question.CorrectChoice;
                }
                var percentage = graded == 0 ? 1f : (float)correct / graded;
                attempt.Decision = exam.RequiresManualApproval ? null : percentage >= exam.PassRate;
                store.Save(attempt);
                store.Save(new ExamScore { Id = attempt.Id, CorrectPercentage = percentage });
                return store.Out(attempt);
            }
        }).RequireAuthorization();

        group.MapGet("GetExamAttempt/{id}", (string id, ClaimsPrincipal user, Store store) =>
            store.Get<ExamAttempt>(id) is { } attempt && (attempt.User?.Id == user.FindFirstValue("sub") || user.IsInRole(Recruitment))
                ? store.Out(Limited(store, attempt))
                : Results.Text("No such exam attempt", statusCode: 404)).RequireAuthorization();

        group.MapGet("GenerateExamQuestions/{id}", (string id, int? count, Store store) =>
            store.Get<Exam>(id) is { } exam ? store.Out(Questions(exam, count)) : Results.Text("No such exam", statusCode: 404))
            .RequireAuthorization(Recruitment);

        group.MapGet("GetPassedHeraldsForExam/{id}", (string id, Store store) =>
            store.Out(store.All<ExamAttempt>().Where(a => a.Exam?.Id == id && a.Decision == true).Select(a => a.User?.Id).Distinct()
                .Select(store.Get<DiscordUser>).OfType<DiscordUser>().Select(u => new DiscordUser_PublicView { DisplayName = u.DisplayName }).ToList()))
            .RequireAuthorization(Recruitment);
    }

    /// <summary>A plain-text 4xx when the exam cannot be taken by the caller now, else null.</summary>
    private static IResult? Refusal(Store store, DiscordUser caller, Exam? exam) =>
        exam is null ? Results.Text("No such exam", statusCode: 404)
        : !RankAllows(store, caller, exam) ? Results.Text("Your rank is too low for this exam", statusCode: 403)
        : AttemptsLeft(store, caller.Id, exam) == 0 ? Results.Text("You have exceeded the number of attempts for this exam", statusCode: 403)
        : null;

    private static bool RankAllows(Store store, DiscordUser caller, Exam exam) =>
        store.Get<Rank>(exam.RankOrderRequirement?.Id) is not { } required || required.RankOrder <= (store.Get<Rank>(caller.Rank?.Id)?.RankOrder ?? 0);

    private static bool Passed(Store store, string userId, string examId) =>
        store.All<ExamAttempt>().Any(a => a.User?.Id == userId && a.Exam?.Id == examId && a.Decision == true);

    /// <summary>Null when the exam has no limit; attempts count within the last 30 days when the window is sliding.</summary>
    private static int? AttemptsLeft(Store store, string? userId, Exam exam)
    {
        if (exam.ExamLimit is not > 0) return null;
        var taken = store.All<ExamAttempt>().Count(a => a.User?.Id == userId && a.Exam?.Id == exam.Id
            && (!exam.Sliding30DayWindow || a.TakenOn > DateTime.UtcNow.AddDays(-30)));
        return Math.Max(0, exam.ExamLimit.Value - taken);
    }

    /// <summary>The questions to answer, without their correct choices: shuffled when the exam says so, then cut to the count (or the exam's maximum).</summary>
    private static ExamAttemptInput Questions(Exam exam, int? count)
    {
        var questions = exam.Questions.ToArray();
        if (exam.RandomiseQuestions) Random.Shared.Shuffle(questions);
        var take = count is > 0 ? count.Value : exam.MaxQuestionsToShow is > 0 ? exam.MaxQuestionsToShow.Value : questions.Length;
        return new ExamAttemptInput
        {
            Answers = questions.Take(take).Select(q =>
            {
                var choices = q.Choices.ToArray();
                if (exam.RandomiseAnswers) Random.Shared.Shuffle(choices);
                return new QuestionAnswer { Text = q.Text, FreeEntry = q.FreeEntry, TextArea = q.TextArea, PrefixFreeEntry = q.PrefixFreeEntry, Choices = choices.ToList() };
            }).ToList()
        };
    }

    /// <summary>What the taker may see of an attempt: the decision only once it is to be shown.</summary>
    private static ExamAttemptLimited Limited(Store store, ExamAttempt attempt)
    {
        var exam = store.Get<Exam>(attempt.Exam?.Id);
        return new ExamAttemptLimited
        {
            Id = attempt.Id, ExamItemName = exam?.Name, TakenOn = attempt.TakenOn,
            Decision = attempt.ShowDecision == false ? null : attempt.Decision,
            CorrectPercentage = store.Get<ExamScore>(attempt.Id)?.CorrectPercentage,
            AttemptsLeft = exam is null ? null : AttemptsLeft(store, attempt.User?.Id, exam),
            IncorrectAnswers = (attempt.IncorrectAnswers ?? new()).Select(i => new IncorrectAnswerContainer
            {
                Question = new Question { Text = i.Key, CorrectChoice = i.Value }, AnswerGiven = attempt.Answers?.GetValueOrDefault(i.Key)
            }).ToList()
        };
    }
}
