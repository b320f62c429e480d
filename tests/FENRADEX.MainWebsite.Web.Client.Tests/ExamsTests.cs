/*
 * Exercises the exam area through the routed site held in the base class's site field. Helpers
 * find elements by label, by row text or by button text. Act waits until its element can be found,
 * then finds it again and acts on the renderer's thread; Click, Set and Submit all go through it.
 * The tests cover an admin building an exam with one question lacking an answer, previewing a
 * generated question, seeing a member who passed and deleting the exam; a member taking an exam,
 * reading the result and running out of attempts; and the result page after a failed attempt.
 */
using System.Net.Http.Json;
using System.Text.Json;
using AngleSharp.Dom;
using Bunit;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.Rhodius.Domain;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

public class ExamsTests : SiteContext
{
    /// <summary>
    /// Every assertion is retried for up to ten seconds.
    /// </summary>
    private void Wait(Action assertion) => site.WaitForAssertion(assertion, TimeSpan.FromSeconds(10));

    /// <summary>Waits for the element, then acts on it on the renderer's thread, so no render in flight swaps its handlers.</summary>
    private void Act(Func<IElement> element, Action<IElement> action)
    {
        Wait(() => element());
        // Wait() blocks until the action has run on the renderer's thread.
        site.InvokeAsync(() => action(element())).Wait();
    }

    private void Click(Func<IElement> button) => Act(button, b => b.Click());

    private void Set(Func<IElement> input, string value) => Act(input, i => i.Change(value));

    private void Submit() => Act(() => site.Find("form"), f => f.Submit());

    /// <summary>
    /// This matches by substring and takes the first row containing the text.
    /// </summary>
    private IElement Row(string text) => site.FindAll("tbody tr").First(r => r.TextContent.Contains(text));

    private IElement Button(string text, string scope = "") => site.FindAll(scope + " button").First(b => b.TextContent.Trim() == text);

    /// <summary>The input a label points to.</summary>
    private IElement Field(string label) => site.Find("#" + site.FindAll("label").Single(l => l.TextContent == label).GetAttribute("for"));

    /// <summary>
    /// Pass rate 0.5 and two attempts; the correct answers are Paris and 4, so one right answer out
    /// of two scores 50%.
    /// </summary>
    private async Task<Exam> SaveExam(bool manual = false) => (await Api.Exam.Save(new Exam
    {
        Name = "Test Exam", PassRate = 0.5f, ExamLimit = 2, RequiresManualApproval = manual,
        Questions = [new() { Text = "Capital?", Choices = ["Paris", "Lyon"], CorrectChoice = "Paris" }, new() { Text = "Sum?", Choices = ["4", "5"], CorrectChoice = "4" }]
    }))!;

    private static ExamAttemptInput Answers(string capital, string sum) =>
        new() { Answers = [new() { Text = "Capital?", Answer = capital }, new() { Text = "Sum?", Answer = sum }] };

    /// <summary>
    /// This adds a question row, edits the last row, sets its text and adds choices A and B through
    /// the Add New field. When correct is not null, it also sets the Correct option field to that
    /// value.
    /// </summary>
    private void AddQuestion(string text, string? correct)
    {
        Click(() => Button("Add New Question"));
        Click(() => site.FindAll("tbody button[title='Edit']").Last());
        Set(() => site.Find(".modal textarea"), text);
        foreach (var choice in new[] { "A", "B" })
        {
            Set(() => Field("Add New"), choice);
            Click(() => site.Find(".modal .input-group button"));
        }
        if (correct != null) Set(() => Field("Correct option"), correct);
        Click(() => Button("Close", ".modal-footer"));
    }

    [Fact]
    public async Task An_admin_authors_an_exam_previews_it_sees_who_passed_and_deletes_it()
    {
        await SignIn("admin", "Herald", "Recruitment");
        Go("/Admin/Exam");
        Click(() => site.Find("button[title='Add New']"));
        Set(() => Field("Name"), "Test Exam");
        Set(() => Field("Pass Rate (as a percentage, so 0.8 = 80%)"), "0.5");
        Set(() => Field("Max no. of attempts"), "2");
        AddQuestion("Q1", "0");
        AddQuestion("Q2", null);
        // Q2 has no correct option, and its row says so.
        Assert.Contains("NO ANSWER SET", Row("Q2").TextContent);
        Submit();
        // Submitting with an unanswered question shows a warning modal; OK in it goes on to the
        // list, whose third cell shows 2 questions.
        Wait(() => Assert.Contains("don't have a correct choice set", site.Find(".modal-body").TextContent));
        Click(() => Button("OK", ".modal-footer"));
        Wait(() => Assert.Equal("2", Row("Test Exam").Children[2].TextContent));

        Click(() => Button("Generate Questions"));
        Set(() => Field("Number of questions"), "1");
        Click(() => Button("OK", ".modal-footer"));
        // The one-question preview shows Q1 with its choices A and B.
        Wait(() => Assert.Equal("Q1", site.Find(".modal-body h5").TextContent));
        Assert.Equal(["A", "B"], site.FindAll(".modal-body li").Select(l => l.TextContent));
        Click(() => Button("Close", ".modal-footer"));

        // Single relies on this being the only exam.
        var id = (await Api.Exam.GetPaged())!.Data.Single().Id;
        await Bearer("member");
        // The member answers only Q1, under the member's bearer, so that the member shows on the
        // "Heralds Passed" tab.
        await Api.Exam.SubmitExamAttempt(id, new() { Answers = [new() { Text = "Q1", Answer = "A" }] });
        await Bearer("admin");
        Click(() => Row("Test Exam").QuerySelector("button[title='Edit']")!);
        Wait(() => Assert.Equal("Test Exam", Field("Name").GetAttribute("value")));
        Go("/Admin/Exam");
        Click(() => Row("Test Exam").QuerySelector("button[title='View']")!);
        Wait(() => Assert.Equal("Viewing Exam \"Test Exam\"", site.Find("h4").TextContent));
        // The browser's intersection observer reports the tab shown; here the test does.
        var tab = site.FindComponents<TabsPage>().Single(t => t.Instance.Title == "Heralds Passed").Instance;
        // Invoking VisibilityToggle with true shows the tab, as the browser's observer would.
        await site.InvokeAsync(() => tab.VisibilityToggle.InvokeAsync(true));
        Wait(() => Assert.Contains("Morgan Member", site.Markup));

        Go("/Admin/Exam");
        Click(() => Row("Test Exam").QuerySelector("button[title='Delete']")!);
        Click(() => Button("OK", ".modal-footer"));
        Wait(() => Assert.Empty(site.FindAll("tbody tr")));
    }

    [Fact]
    public async Task A_member_takes_an_exam_once_every_answer_is_given_reads_the_result_and_runs_out_of_attempts()
    {
        await SignIn("member", "Herald");
        await Bearer("admin");
        var exam = await SaveExam();
        await Bearer("member");
        Go("/Exam");
        Click(() => Button("Take Exam"));

        // Submit stays disabled until every question has an answer, and one answer is not enough.
        Wait(() => Assert.True(Button("Submit Exam").HasAttribute("disabled")));
        // Selecting index 0 then 1 answers Paris and 5: one right out of two, 50%, which meets the
        // 0.5 pass rate.
        Set(() => site.FindAll("form select")[0], "0");
        Assert.True(Button("Submit Exam").HasAttribute("disabled"));
        Set(() => site.FindAll("form select")[1], "1");
        Wait(() => Assert.False(Button("Submit Exam").HasAttribute("disabled")));
        Submit();

        Wait(() => Assert.Matches(@"COURSE STATUS: Passed\s+50.00%", site.Find("p.headline2").TextContent));
        // The row's cells are the question, the given answer 5 and the correct answer 4.
        Wait(() => Assert.Equal(["Sum?", "5", "4"], Row("Sum?").Children.Select(c => c.TextContent)));
        Go("/Exam");
        Wait(() => Assert.Contains("Test Exam", Row("View Status").TextContent));

        // A second attempt reaches ExamLimit 2, so the take-exam page refuses another.
        await Api.Exam.SubmitExamAttempt(exam.Id, Answers("Lyon", "5"));
        Go("/Exam/TakeExam/" + exam.Id);
        Wait(() => Assert.Contains("You have exceed the number of attempts for this exam.", site.Markup));
    }

    [Theory]
    [InlineData(false, "Number of attempts remaining: 1")]
    [InlineData(true, "COURSE STATUS: Under Review")]
    public async Task The_result_page_tells_a_fail_with_attempts_left_and_an_attempt_under_review(bool manual, string expected)
    {
        await SignIn("member", "Herald");
        await Bearer("admin");
        var exam = await SaveExam(manual);
        await Bearer("member");
        // Both answers are wrong, 0% against a 0.5 pass rate. Without manual approval one attempt
        // of two remains; with it, the attempt shows as under review.
        var attempt = await Api.Exam.SubmitExamAttempt(exam.Id, Answers("Lyon", "5"));

        Go("/Exam/ViewExam/" + attempt!.Id);
        Wait(() => Assert.Contains(expected, site.Markup));
    }
}
