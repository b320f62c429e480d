/*
 * Exercises the admin catalogue pages for awards, hop types, ranks and ships through the rendered
 * site. Each record is added from its list, edited, viewed read-only and deleted, and some are
 * also checked on the member pages. The helpers act on the site component and the Go navigation of
 * the SiteContext base, so a test navigates before using them. Each helper runs DOM actions on the
 * renderer's dispatcher and retries checks for up to ten seconds. Form fields are found by their
 * names, model.<Field>.
 */
using System.Net.Http.Json;
using System.Text.Json;
using AngleSharp.Dom;
using Bunit;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.Rhodius.Domain;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

public class CataloguesTests : SiteContext
{
    /// <summary>
    /// Retries until the assertion passes or ten seconds pass. Because Row and Find throw until
    /// their element exists, it also waits for elements to appear.
    /// </summary>
    private void Wait(Action assertion) => site.WaitForAssertion(assertion, TimeSpan.FromSeconds(10));

    /// <summary>
    /// The button is looked up inside the dispatcher call, so it comes from the current render.
    /// Wait() blocks until the click has been dispatched.
    /// </summary>
    private void Click(Func<IElement> button) => site.InvokeAsync(() => button().Click()).Wait();

    /// <summary>
    /// Throws unless exactly one body row contains the text. After Other is added, Row("Test
    /// Medal") still matches one row, and Row waits for the renamed "Training run" by its new name.
    /// </summary>
    private IElement Row(string text) => site.FindAll("tbody tr").Single(r => r.TextContent.Contains(text));

    private void Fill(params (string Field, string Value)[] fields)
    {
        // Each field is changed in its own dispatcher call. For example, ("Points", "5") finds
        // [name='model.Points'] and sets it to 5.
        foreach (var (field, value) in fields) site.InvokeAsync(() => site.Find($"[name='model.{field}']").Change(value)).Wait();
    }

    private void Submit() => site.InvokeAsync(() => site.Find("form").Submit()).Wait();

    /// <summary>From the list: + and the form, a Save, then the list shows the new row.</summary>
    private void Add(string title, string name, params (string, string)[] fields)
    {
        // Waits for the Add New button, then for a heading containing the title. The new row
        // showing in the list is what proves the save returned to the list.
        Wait(() => site.Find("button[title='Add New']").Click());
        Wait(() => Assert.Contains(title, site.Find("h4").TextContent));
        Fill(fields);
        Submit();
        Wait(() => Row(name));
    }

    /// <summary>Opens the row's form by its button (Edit or View) and waits for the loaded record.</summary>
    private void Open(string name, string button, string title)
    {
        // Clicks the row's Edit or View button and waits for the heading to equal the title
        // exactly, such as Editing Award "Test Medal".
        Click(() => Row(name).QuerySelector($"button[title='{button}']")!);
        Wait(() => Assert.Equal(title, site.Find("h4").TextContent));
    }

    /// <summary>Cancelling the confirmation keeps the row; OK removes it.</summary>
    private void Delete(string name)
    {
        // On the Cancel pass the row must still be found for the second click, so Cancel has to
        // keep it. After OK the name must be gone from the table body.
        foreach (var answer in new[] { "Cancel", "OK" })
        {
            Wait(() => Row(name).QuerySelector("button[title='Delete']")!.Click());
            Wait(() => site.FindAll(".modal-footer button").Single(b => b.TextContent == answer).Click());
        }
        Wait(() => Assert.DoesNotContain(name, site.Find("tbody").TextContent));
    }

    [Fact]
    public async Task The_admin_landing_links_every_admin_area()
    {
        await SignIn("admin", "Herald", "Recruitment");
        Go("/Admin");

        // The landing page must link all twelve admin areas, in exactly this order.
        var links = site.FindAll(".card a").Select(a => a.GetAttribute("href"));
        Assert.Equal(["/Admin/AfterActionReport", "/Admin/Award", "/Admin/Course", "/Admin/Exam", "/Admin/ExamAttempt", "/Admin/Herald",
            "/Admin/Hop", "/Admin/HopType", "/Admin/PromotionPacket", "/Admin/Rank", "/Admin/Ship", "/Admin/DiscordAdmin"], links);
    }

    [Fact]
    public async Task Awards_are_added_found_edited_viewed_and_deleted_and_members_see_them()
    {
        await SignIn("admin", "Herald", "Recruitment");
        Go("/Admin/Award");
        Add("Adding Award", "Test Medal", ("Name", "Test Medal"), ("Description", "for testing"), ("Points", "5"));
        // An award saved through the API only appears after Refresh Data is clicked.
        await Api.Award.Save(new Award { Name = "Other" });
        site.Find("button[title='Refresh Data']").Click();
        Wait(() => Row("Other"));

        // Searching "Test" must leave only Test Medal; Other is filtered out.
        site.Find("input[placeholder='Search']").Input("Test");
        Wait(() => Assert.Single(site.FindAll("tbody tr")));

        Open("Test Medal", "Edit", "Editing Award \"Test Medal\"");
        Fill(("Points", "7"));
        Submit();
        Wait(() => Assert.Contains("7", Row("Test Medal").TextContent));

        Open("Test Medal", "View", "Viewing Award \"Test Medal\"");
        // In view mode every input and textarea is disabled and the page has no submit button.
        Assert.All(site.FindAll("form input, form textarea"), i => Assert.True(i.HasAttribute("disabled")));
        Assert.Empty(site.FindAll("button[type='submit']"));

        // The member list at /Awards shows the award with its description. The admin token is then
        // restored for the delete.
        await Bearer("member");
        Go("/Awards");
        Wait(() => Assert.Contains("for testing", Row("Test Medal").TextContent));

        await Bearer("admin");
        Go("/Admin/Award");
        Delete("Test Medal");
    }

    [Fact]
    public async Task Hop_types_make_the_same_round_trip_and_members_see_them()
    {
        await SignIn("admin", "Herald", "Recruitment");
        Go("/Admin/HopType");
        Add("Adding Hop type", "Training", ("Name", "Training"), ("Description", "drills"));

        // Renaming Training to Training run must show under the new name. The /HopTypes list then
        // shows the description.
        Open("Training", "Edit", "Editing Hop type \"Training\"");
        Fill(("Name", "Training run"));
        Submit();
        Wait(() => Row("Training run"));
        Open("Training run", "View", "Viewing Hop type \"Training run\"");
        Assert.Empty(site.FindAll("button[type='submit']"));

        Go("/HopTypes");
        Wait(() => Assert.Contains("drills", Row("Training run").TextContent));

        Go("/Admin/HopType");
        Delete("Training run");
    }

    [Fact]
    public async Task Ranks_are_listed_in_order_and_keep_their_required_exam()
    {
        await SignIn("admin", "Herald", "Recruitment");
        // The exam is saved straight into the server's Store. Top Rank, with RankOrder 100, is
        // saved through the API before the list opens.
        var exam = Server.Services.GetRequiredService<Store>().Save(new Exam { Name = "Basic Exam" });
        await Api.Rank.Save(new Rank { RankOrder = 100, Name = "Top Rank" });
        Go("/Admin/Rank");
        Wait(() => Row("Top Rank"));
        site.Find("button[title='Add New']").Click();
        Wait(() => Assert.Contains("Adding Rank", site.Find("h4").TextContent));
        Fill(("RankOrder", "99"), ("Name", "Test Rank"), ("Prefix", "TR"), ("Colour", "#336699"), ("TotalPointsRequired", "100"), ("TotalHopsRequired", "3"));
        // The picker's own list of exams is the exams area's; its chosen value goes to the form as the picker sets it.
        var picker = site.FindComponent<PopupAssignmentContainer<Exam>>();
        // Gives the form a list holding one Ref<Exam>, by the exam's id.
        await site.InvokeAsync(() => picker.Instance.ValueChanged.InvokeAsync([new Ref<Exam>(exam.Id)]));
        Submit();

        // The list sorts by RankOrder: the first cells read 99 before 100.
        Wait(() => Assert.Equal(["99", "100"], site.FindAll("tbody tr").Select(r => r.Children[0].TextContent)));
        Open("Test Rank", "Edit", "Editing Rank \"Test Rank\"");
        // The edit form shows the exam by name in its table and keeps TotalHopsRequired at "3".
        Wait(() => Assert.Contains("Basic Exam", site.Find("form tbody").TextContent));
        Assert.Equal("3", site.Find("[name='model.TotalHopsRequired']").GetAttribute("value"));
        // Taking the exam off in the picker's popup tells the form.
        Click(() => site.FindAll("form button").Single(b => b.TextContent == "Edit"));
        Wait(() => Click(() => site.Find(".modal tbody button.btn-danger")));
        var form = site.FindComponent<ConditionalEditForm>().Instance.EditContext!;
        Wait(() => Assert.True(form.IsModified(new FieldIdentifier(form.Model, nameof(Rank.ExamsRequired)))));

        Go("/Admin/Rank");
        Delete("Test Rank");
    }

    [Fact]
    public async Task Ships_are_added_edited_viewed_and_deleted()
    {
        await SignIn("admin", "Herald", "Recruitment");
        Go("/Admin/Ship");
        Add("Adding Ship", "Test Hauler", ("Name", "Test Hauler"), ("Manufacturer", "Drake"), ("Role", "Cargo"), ("SCU", "96"), ("Crew", "2"), ("Mining", "0"), ("Stealth", "1"));

        Open("Test Hauler", "Edit", "Editing Ship \"Test Hauler\"");
        // The number fields come back exactly as entered, so a Mining value of 0 is kept as "0"
        // and not left blank.
        Assert.Equal(("96", "0", "1"), (site.Find("[name='model.SCU']").GetAttribute("value"),
            site.Find("[name='model.Mining']").GetAttribute("value"), site.Find("[name='model.Stealth']").GetAttribute("value")));
        Fill(("Role", "Hauling"));
        Submit();
        Wait(() => Assert.Contains("Hauling", Row("Test Hauler").TextContent));
        Open("Test Hauler", "View", "Viewing Ship \"Test Hauler\"");
        Assert.Empty(site.FindAll("button[type='submit']"));

        Go("/Admin/Ship");
        Delete("Test Hauler");
    }

    /// <summary>
    /// Each case fills {0} with the saved award's id; the Add address has no placeholder, so Format
    /// leaves it as it is.
    /// </summary>
    [Theory]
    [InlineData("/Admin/Award/Add", "Adding Award", true)]
    [InlineData("/Admin/Award/Edit/{0}", "Editing Award \"Medal\"", true)]
    [InlineData("/Admin/Award/View/{0}", "Viewing Award \"Medal\"", false)]
    public async Task The_award_form_takes_its_state_from_the_address(string address, string title, bool editable)
    {
        await SignIn("admin", "Herald", "Recruitment");
        var award = await Api.Award.Save(new Award { Name = "Medal" });
        Go(string.Format(address, award.Id));

        Wait(() => Assert.Equal(title, site.Find("h4").TextContent));
        // Editable means the Name field is enabled and a submit button exists; in view mode
        // neither holds.
        Assert.Equal(editable, !site.Find("[name='model.Name']").HasAttribute("disabled"));
        Assert.Equal(editable, site.FindAll("button[type='submit']").Any());
    }
}
