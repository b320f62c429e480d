/*
 * Drives the course pages through bUnit: an admin builds a course in the add form, saves it and
 * finds it again in the list and the edit form; an admin deletes segments through a confirmation
 * box; and a member enrols, reads, unenrols and reaches a completed course. The static helpers
 * take lookups as lambdas, so each element is found again after a re-render instead of being held
 * across one. Press first waits up to ten seconds for the element and then acts on the renderer's
 * thread. AddForm is the shared starting point: it navigates to the add route, renders the form
 * and adds two segments.
 */
using AngleSharp.Dom;
using Bunit;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using CourseForm = FENRADEX.MainWebsite.Web.Client.Pages.Admin.Courses.Form;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

public class CoursesTests : SiteContext
{
    /// <summary>
    /// This is the upper bound for every WaitForAssertion here, which retries its assertion until
    /// it passes or the time runs out.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// The match is exact on trimmed text, and First throws when nothing matches. Scope is a CSS
    /// prefix: ".modal" searches ".modal button", and the empty default searches the whole markup.
    /// </summary>
    private static IElement Button<T>(IRenderedComponent<T> component, string text, string scope = "") where T : IComponent =>
        component.FindAll(scope + " button").First(b => b.TextContent.Trim() == text);

    /// <summary>Clicks the element once it is there, found and clicked in one go, as the page may re-render in between.</summary>
    private static async Task Press<T>(IRenderedComponent<T> component, Func<IElement> find) where T : IComponent
    {
        // The assertion is only the lookup, so this returns once find stops throwing.
        component.WaitForAssertion(() => find(), Wait);
        // The element is found again here, so the click hits the current markup rather than a node
        // from before a re-render.
        await component.InvokeAsync(() => find().Click());
    }

    /// <summary>
    /// Change raises the element's change event with the value, which is what bound inputs react
    /// to. Unlike Press, this does not wait for the element first.
    /// </summary>
    private static Task Type<T>(IRenderedComponent<T> component, Func<IElement> find, string value) where T : IComponent =>
        component.InvokeAsync(() => find().Change(value));

    /// <summary>
    /// Confirmation buttons are looked for in the separately rendered HxMessageBoxHost, not in the
    /// page that opened the dialog.
    /// </summary>
    private static Task Answer(IRenderedComponent<HxMessageBoxHost> host, string text) => Press(host, () => Button(host, text));

    /// <summary>
    /// These are the first-column texts of the first table's body rows, which are the segment
    /// titles in display order.
    /// </summary>
    private static string[] Segments(IRenderedComponent<CourseForm> form) =>
        form.FindAll("table")[0].QuerySelectorAll("tbody td:first-child").Select(td => td.TextContent).ToArray();

    private IRenderedComponent<CourseForm> AddForm()
    {
        // Navigation comes before Render, so the form renders for the add route.
        Services.GetRequiredService<NavigationManager>().NavigateTo("/Admin/Course/Add");
        var form = Render<CourseForm>();
        // The two clicks do not wait on each other; the assertion below confirms that both rows
        // exist before the form is returned.
        Button(form, "Add New Segment").Click();
        Button(form, "Add New Segment").Click();
        form.WaitForAssertion(() => Assert.Equal(2, Segments(form).Length), Wait);
        return form;
    }

    [Fact]
    public async Task The_admin_authors_a_course_and_sees_it_listed_and_back_in_the_form()
    {
        await SignIn("admin", "Herald", "Recruitment");
        var form = AddForm();
        // The first input of the form holds the course name, which is read back from the same
        // index in the edit form.
        await Type(form, () => form.FindAll("form input")[0], "Test Course");
        // Each pass edits one segment row in a modal: row 0 becomes "Intro" with a URL ending
        // "/0", and row 1 becomes "Flight basics" with "/1".
        foreach (var (row, title) in new[] { (0, "Intro"), (1, "Flight basics") })
        {
            await Press(form, () => form.FindAll("table")[0].QuerySelectorAll("tbody tr")[row].QuerySelector("button[title=Edit]")!);
            // Waiting for the default title confirms that the modal for the new segment is open
            // before its inputs are overwritten.
            form.WaitForAssertion(() => Assert.Equal("Newly added segment", form.FindAll(".modal input")[0].GetAttribute("value")), Wait);
            await Type(form, () => form.FindAll(".modal input")[0], title);
            await Type(form, () => form.FindAll(".modal input")[1], "https://video.example/" + row);
            await Type(form, () => form.Find(".modal textarea"), "About " + title);
            await Press(form, () => Button(form, "Close", ".modal"));
            // The modal's inputs must be gone before the next pass, or ".modal input" could match
            // the previous dialog.
            form.WaitForAssertion(() => Assert.Empty(form.FindAll(".modal input")), Wait);
        }
        // This is the first button in the second row. The next assertion shows that it moves that
        // row above the first, giving "Flight basics", then "Intro".
        await Press(form, () => form.FindAll("table")[0].QuerySelectorAll("tbody tr")[1].QuerySelector("button")!);
        form.WaitForAssertion(() => Assert.Equal(["Flight basics", "Intro"], Segments(form)), Wait);
        // This is the fourth input of the form; the edit form is later checked for the same value
        // at that index.
        await Type(form, () => form.FindAll("form input")[3], "Further reading");
        await Press(form, () => Button(form, "Add New Item"));
        // The link dialog has two inputs, and they are filled as URL first and then title.
        form.WaitForAssertion(() => Assert.Equal(2, form.FindAll(".modal input").Count), Wait);
        await Type(form, () => form.FindAll(".modal input")[0], "https://example.org/manual");
        await Type(form, () => form.FindAll(".modal input")[1], "The manual");
        await Press(form, () => Button(form, "Save", ".modal"));
        var context = form.FindComponent<ConditionalEditForm>().Instance.EditContext!;
        // Waiting for Links to show as modified in the form's EditContext confirms that the
        // modal's Save reached the model before the form is submitted.
        form.WaitForAssertion(() => Assert.True(context.IsModified(new FieldIdentifier(context.Model, nameof(Course.Links)))), Wait);
        await form.InvokeAsync(() => form.Find("form").Submit());
        // A successful submit leaves the add page for the course list route.
        form.WaitForAssertion(() => Assert.EndsWith("/Admin/Course", Services.GetRequiredService<NavigationManager>().Uri), Wait);

        var list = Render<Pages.Admin.Courses.Index>();
        // The first two cells of the first row are the course name and its segment count, 2.
        list.WaitForAssertion(() => Assert.Equal(["Test Course", "2"], list.FindAll("tbody tr td").Take(2).Select(td => td.TextContent)), Wait);
        await Press(list, () => list.Find("tbody button[title=Edit]"));
        // Single holds because this test saved exactly one course in the server's store.
        var id = Server.Services.GetRequiredService<Store>().All<Course>().Single().Id;
        Assert.EndsWith("/Admin/Course/Edit/" + id, Services.GetRequiredService<NavigationManager>().Uri);
        // The Id is passed as a parameter, as the edit route would supply it.
        var edit = Render<CourseForm>(p => p.Add(x => x.Id, id));
        edit.WaitForAssertion(() =>
        {
            Assert.Equal("Test Course", edit.FindAll("form input")[0].GetAttribute("value"));
            Assert.Equal(["Flight basics", "Intro"], Segments(edit));
            Assert.Equal("Further reading", edit.FindAll("form input")[3].GetAttribute("value"));
            Assert.Contains("The manual", edit.FindAll("table")[1].TextContent);
        }, Wait);
    }

    [Fact]
    public async Task Deleting_a_segment_keeps_it_on_Cancel_and_removes_it_on_OK()
    {
        await SignIn("admin", "Herald", "Recruitment");
        // The message box host is rendered first, so the delete confirmation has somewhere to
        // appear.
        var host = Render<HxMessageBoxHost>();
        var form = AddForm();
        // Cancel comes first and must leave both rows, then OK must leave one. Find takes the
        // first Delete button on each pass.
        foreach (var (answer, left) in new[] { ("Cancel", 2), ("OK", 1) })
        {
            form.Find("tbody button[title=Delete]").Click();
            await Answer(host, answer);
            form.WaitForAssertion(() => Assert.Equal(left, Segments(form).Length), Wait);
        }
    }

    [Fact]
    public async Task A_member_enrols_reads_unenrols_and_completes_a_course()
    {
        await SignIn("member", "Herald");
        var store = Server.Services.GetRequiredService<Store>();
        // The exam and course are written straight into the server's store, so no admin pages are
        // involved.
        var exam = store.Save(new Exam { Name = "Flying exam" });
        var course = store.Save(new Course
        {
            Name = "Flying 101", Exam = new Ref<Exam>(exam.Id), LinksTabTitle = "Reading",
            CourseSegments = [new() { Title = "Take-off", Contents = "Throttle up" }, new() { Title = "Landing" }],
            Links = [new("https://example.org/manual", "The manual")]
        });
        var navigation = Services.GetRequiredService<NavigationManager>();
        var host = Render<HxMessageBoxHost>();
        // This renders the course list, waits for the course in the given tab pane and checks the
        // tab order, which fixes the indexes: 0 is enrolled, 1 is available and 2 is completed. It
        // then presses the named button in that pane.
        async Task<IRenderedComponent<Pages.Course.Index>> List(int tab, string button)
        {
            var list = Render<Pages.Course.Index>();
            list.WaitForAssertion(() => Assert.Contains("Flying 101", list.FindAll(".tab-pane")[tab].TextContent), Wait);
            Assert.Equal(["Enrolled Courses", "Available Courses", "Completed Courses"], list.FindAll(".nav-link").Select(a => a.TextContent.Trim()));
            await Press(list, () => list.FindAll(".tab-pane")[tab].QuerySelectorAll("button").First(b => b.TextContent.Trim() == button));
            return list;
        }

        // Enrolling from Available and confirming with OK opens that course's view page.
        await List(1, "Enroll");
        await Answer(host, "OK");
        host.WaitForAssertion(() => Assert.EndsWith("/Course/View/" + course.Id, navigation.Uri), Wait);
        var view = Render<Pages.Course.View>(p => p.Add(x => x.Id, course.Id));
        // The course's tabs are its segment titles in order, then Take Exam, then the
        // LinksTabTitle "Reading".
        view.WaitForAssertion(() => Assert.Equal(["Take-off", "Landing", "Take Exam", "Reading"], view.FindAll(".nav-link").Select(a => a.TextContent.Trim())), Wait);
        Assert.Contains("Throttle up", view.Markup);
        Assert.Equal("The manual", view.Find("a[href='https://example.org/manual']").TextContent.Trim());

        // Unenrolling from Enrolled returns the course to Available, and the check below confirms
        // it is gone from pane 0.
        var enrolled = await List(0, "Unenroll");
        await Answer(host, "OK");
        enrolled.WaitForAssertion(() => Assert.Contains("Flying 101", enrolled.FindAll(".tab-pane")[1].TextContent), Wait);
        Assert.DoesNotContain("Flying 101", enrolled.FindAll(".tab-pane")[0].TextContent);

        await Api.Course.Get(course.Id!);
        // This is a passing attempt (Decision true) at the course's exam for the member; after it,
        // the course is expected under Completed Courses, pane 2.
        store.Save(new ExamAttempt { User = new Ref<DiscordUser>(UserId("member")), Exam = new Ref<Exam>(exam.Id), TakenOn = DateTime.UtcNow, Decision = true });
        await List(2, "View");
        Assert.EndsWith("/Course/View/" + course.Id, navigation.Uri);
    }
}
