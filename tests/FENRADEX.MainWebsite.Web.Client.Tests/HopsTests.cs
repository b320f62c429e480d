/*
 * Runs the hop pages through the routed site: an admin creates, advertises, staffs, reports on,
 * closes out and deletes hops; admins list and view after action reports; members browse upcoming
 * and past hops; and the admin hop list is checked for the buttons each state offers. Do runs a
 * lookup and its action together on the renderer's thread inside a retrying wait. Click, Fill and
 * Pick build on Do and find buttons by text, fields by label and picker rows by content. PastHop
 * saves a hop a week back with the member and the admin as verified attendees.
 */
using System.Net.Http.Json;
using System.Text.Json;
using AngleSharp.Dom;
using Bunit;
using FENRADEX.MainWebsite.Web;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

/// <summary>Run alone: BootstrapBlazor's date picker reads services through a static, which a site of a test running alongside would replace and dispose.</summary>
[CollectionDefinition(nameof(HopsTests), DisableParallelization = true)]
[Collection(nameof(HopsTests))]
public class HopsTests : SiteContext
{
    /// <summary>
    /// Every assertion is retried for up to ten seconds.
    /// </summary>
    private void Wait(Action assertion) => site.WaitForAssertion(assertion, TimeSpan.FromSeconds(10));

    /// <summary>
    /// Unlike First, this takes the last row containing the text.
    /// </summary>
    private IElement Row(string text) => site.FindAll("tbody tr").Last(r => r.TextContent.Contains(text));

    /// <summary>
    /// A field is the parent of the first label with that trimmed text, so the input, picker or
    /// textarea inside it can be searched.
    /// </summary>
    private IElement Field(string label) => site.FindAll("label").First(l => l.TextContent.Trim() == label).ParentElement!;

    /// <summary>Finds and acts in one step on the renderer's thread, so no render comes between; retried until it can.</summary>
    private void Do(Action action) => Wait(() => site.InvokeAsync(action).Wait());

    /// <summary>Clicks the button of that text, in the element if one is named (else anywhere).</summary>
    private void Click(string button, Func<IElement>? within = null) =>
        Do(() => (within?.Invoke().QuerySelectorAll("button") ?? site.FindAll("button")).First(b => b.TextContent.Trim() == button).Click());

    /// <summary>
    /// The first input or textarea inside the field receives the change.
    /// </summary>
    private void Fill(string label, string value) => Do(() => Field(label).QuerySelector("input, textarea")!.Change(value));

    /// <summary>
    /// Buttons with no text are dropped, so only the named actions remain.
    /// </summary>
    private string[] Buttons(string hop) => Row(hop).QuerySelectorAll("button").Select(b => b.TextContent.Trim()).Where(t => t != "").ToArray();

    /// <summary>Edit on a picker, the check on each named row of its popup, then Close.</summary>
    private void Pick(Func<IElement> picker, params string[] names)
    {
        // Edit is searched only inside the picker's own element, since other fields have Edit
        // buttons too.
        Click("Edit", picker);
        foreach (var name in names) Do(() => site.FindAll(".modal tbody tr").First(r => r.TextContent.Contains(name)).QuerySelector("button")!.Click());
        Click("Close", () => site.Find(".modal"));
    }

    /// <summary>
    /// The hop lies a week in the past with points from 1 to 5. Commanders are optional, and the
    /// member and the admin are recorded as attendees.
    /// </summary>
    private Task<Hop> PastHop(string title, params DiscordUser[] commanders) => Api.Hop.Save(new Hop
    {
        Title = title, HopDateTime = DateTime.UtcNow.AddDays(-7), LowerRangePoints = 1, HigherRangePoints = 5,
        Commanders = commanders.Select(c => new Ref<DiscordUser>(c.Id)).ToList(),
        VerifiedMembersAttended = [new Ref<DiscordUser>(UserId("member")), new Ref<DiscordUser>(UserId("admin"))]
    });

    [Fact]
    public async Task Admin_adds_advertises_staffs_reports_closes_out_and_deletes_hops()
    {
        await SignIn("admin", "Herald", "Recruitment");
        var award = await Api.Award.Save(new Award { Name = "Iron Star" });
        await Api.HopType.Save(new HopType { Name = "Patrol" });
        Go("/Admin/Hop");
        Do(() => site.Find("button[title='Add New']").Click());
        Fill("Title", "Operation Dawn");
        Fill("Muster location", "Port Olisar");
        Fill("Lower range points", "1");
        Fill("Higher range points", "5");
        // The date picker's ValueChanged is invoked directly, with a time a week ahead.
        Do(() => site.FindComponents<BootstrapBlazor.Components.DateTimePicker<DateTime>>()[0].Instance.ValueChanged.InvokeAsync(DateTime.UtcNow.AddDays(7)));
        Pick(() => Field("OP Commanders"), "Alex Admin");
        Pick(() => Field("Hop Type"), "Patrol");
        Do(() => site.Find("form").Submit());
        // A future hop offers only "Advertise Hop", and the saved hop carries the picked HopType.
        Wait(() => Assert.Equal(["Advertise Hop"], Buttons("Operation Dawn")));
        Assert.Equal("Patrol", (await Api.Hop.GetPaged()).Data.Single().HopType!.Item!.Name);

        Click("Advertise Hop", () => Row("Operation Dawn"));
        Click("OK", () => site.Find(".modal"));
        Wait(() => Assert.Contains("Hop Advertised!", site.Markup));
        // Advertising stores exactly one HopAdvert.
        Assert.Single(Server.Services.GetRequiredService<Store>().All<HopAdvert>());

        // A past hop saved through the API shows only after the list's refresh.
        await Api.Hop.Save(new Hop { Title = "Operation Dusk", HopDateTime = DateTime.UtcNow.AddDays(-7), LowerRangePoints = 1, HigherRangePoints = 5 });
        Do(() => site.Find("button[title='Refresh Data']").Click());
        Wait(() => Assert.Equal(["Edit Attendees", "Submit AAR"], Buttons("Operation Dusk")));
        Click("Edit Attendees", () => Row("Operation Dusk"));
        Pick(() => Field("Attendees"), "Morgan Member", "Alex Admin");
        Do(() => site.Find("form").Submit());

        Click("Submit AAR", () => Row("Operation Dusk"));
        // The report form has one row for each attendee.
        Wait(() => Assert.Equal(2, site.FindAll("form tbody tr").Count));
        Fill("Notes", "Clean extraction.");
        // The first row receives 3 points and the second 4; these are read back as the member's 3
        // and the admin's 4.
        Do(() => site.FindAll("form input[type=number]")[0].Change("3"));
        Do(() => site.FindAll("form input[type=number]")[1].Change("4"));
        Pick(() => Row("Morgan Member"), "Iron Star");
        Do(() => site.Find("form").Submit());
        // The modal after submitting is answered with Abort; the hop then offers only completion.
        Click("Abort", () => site.Find(".modal"));
        Wait(() => Assert.Equal(["Complete AAR & issue points"], Buttons("Operation Dusk")));

        Click("Complete AAR & issue points", () => Row("Operation Dusk"));
        Wait(() => Assert.Contains("Clean extraction.", site.Markup));
        // The last card lists both attendees before the submit issues points.
        Wait(() => Assert.Equal(2, site.FindAll(".card").Last().QuerySelectorAll("tbody tr").Length));
        Do(() => site.Find("form").Submit());
        Wait(() => Assert.Empty(Buttons("Operation Dusk")));
        Assert.Equal(3, (await Api.Herald.Get(UserId("member"))).Points);
        Assert.Equal(4, (await Api.Herald.Get(UserId("admin"))).Points);
        // The award picked on the member's row ends up on that member's HopResult.
        Assert.Equal(award.Id, Server.Services.GetRequiredService<Store>().All<HopResult>().Single(r => r.UserId == UserId("member")).AwardId);

        // The last button in the row is the delete, which the modal then confirms.
        Do(() => Row("Operation Dawn").QuerySelectorAll("button").Last().Click());
        Click("OK", () => site.Find(".modal"));
        Wait(() => Assert.DoesNotContain("Operation Dawn", site.Find("tbody").TextContent));
    }

    [Fact]
    public async Task Admin_lists_the_reports_and_views_one()
    {
        await SignIn("admin", "Herald", "Recruitment");
        var hop = await PastHop("Operation Dusk");
        // The report for a fresh past hop already holds nominations; the first is given 3 points
        // before the save.
        var report = await Api.Hop.GetAARForHop(hop.Id);
        report!.Notes = "Clean extraction.";
        report.Nominations![0].Points = 3;
        await Api.AfterActionReport.Save(report);
        Go("/Admin/AfterActionReport");

        // The report's row text ends with "2".
        Wait(() => Assert.EndsWith("2", Row("Operation Dusk").TextContent.Trim()));
        Do(() => Row("Operation Dusk").QuerySelector("button")!.Click());
        Wait(() => Assert.Contains("Viewing After action report \"Operation Dusk\"", site.Markup));
        Assert.Contains("Clean extraction.", site.Find("textarea").GetAttribute("value"));
        Assert.Contains("Points ( Total: 3 )", site.Markup);
        // The nominations are listed member first, then admin.
        Assert.Equal(["Morgan Member", "Alex Admin"], site.FindAll("tbody tr td:first-child").Select(td => td.TextContent.Trim()));
    }

    [Fact]
    public async Task Members_browse_upcoming_and_past_hops_and_open_one()
    {
        await SignIn("member", "Herald");
        await Bearer("admin");
        await PastHop("Operation Dusk");
        await Api.Hop.Save(new Hop { Title = "Operation Noon", HopDateTime = DateTime.UtcNow.AddDays(3), Description = "Escort run" });
        await Bearer("member");
        Go("/Hop");

        // Pane 0 lists the upcoming hop and pane 1 the past one.
        Wait(() => Assert.Contains("Operation Noon", site.FindAll(".tab-pane")[0].TextContent));
        Assert.Contains("Operation Dusk", site.FindAll(".tab-pane")[1].TextContent);
        Do(() => Row("Operation Noon").QuerySelector("button")!.Click());
        Wait(() => Assert.Contains("Viewing Hop \"Operation Noon\"", site.Markup));
        Assert.Equal("Escort run", site.Find("textarea").GetAttribute("value"));
    }

    [Fact]
    public async Task The_hop_list_offers_the_buttons_each_state_allows()
    {
        await SignIn("admin", "Herald", "Recruitment");
        await Api.Hop.Save(new Hop { Title = "Future", HopDateTime = DateTime.UtcNow.AddDays(3) });
        await PastHop("Past");
        // Only "Started" has a commander (the member). Each hop's report is saved unchanged, and
        // only "Reviewed" is then closed out, with an empty list.
        foreach (var (title, commanders) in new[] { ("Started", new[] { await Api.Herald.Get(UserId("member")) }), ("Finished", []), ("Reviewed", []) })
        {
            var hop = await PastHop(title, commanders);
            await Api.AfterActionReport.Save((await Api.Hop.GetAARForHop(hop.Id))!);
            if (title == "Reviewed") await Api.AfterActionReport.CloseOutHop(hop.Id, []);
        }
        Go("/Admin/Hop");

        // Each state allows a different set of buttons: future, past with no report, report with a
        // commander, report without one, and closed out.
        Wait(() => Assert.Equal(["Advertise Hop"], Buttons("Future")));
        Assert.Equal(["Edit Attendees", "Submit AAR"], Buttons("Past"));
        Assert.Equal(["Submit AAR"], Buttons("Started"));
        Assert.Equal(["Complete AAR & issue points"], Buttons("Finished"));
        Assert.Empty(Buttons("Reviewed"));
    }
}
