/*
 * Drives the herald admin pages, the member's fleet pages and the Discord admin page through the
 * routed site. Each test seeds through the API or the server's store, navigates before rendering
 * Routes, waits on the markup and reads the result back through the API. An admin searches for a
 * member, loads a rank, edits points and views the fleet; an admin clears a rank; a member adds,
 * renames, views and deletes a fleet ship; and an admin refreshes Discord data, clears the cache
 * and opens the alternative site. SignIn is called again whenever the acting user changes.
 */
using AngleSharp.Dom;
using Bunit;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

public class HeraldsTests : SiteContext
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// The label's "for" attribute gives the id of its input; Single throws if the label text
    /// matches more than once.
    /// </summary>
    private static IElement Input(IRenderedComponent<Routes> site, string label) =>
        site.Find("#" + site.FindAll("label").Single(l => l.TextContent == label).GetAttribute("for"));

    private static IElement Button(IRenderedComponent<Routes> site, string text) => site.FindAll("button").First(b => b.TextContent.Trim() == text);

    [Fact]
    public async Task Admin_finds_a_member_edits_their_points_and_views_their_fleet()
    {
        await SignIn("admin", "Herald", "Recruitment");
        var ship = await Api.Ship.Save(new Ship { Name = "Cutlass" });
        // The rank catalogue's endpoints are another area's: the rank goes in the store directly.
        var rank = Server.Services.GetRequiredService<Store>().Save(new Rank { Name = "Sergeant", TotalPointsRequired = 100 });
        // The member is saved with a reference to the new rank.
        await Api.Herald.Save(new DiscordUser { Id = UserId("member"), Rank = new(rank.Id) });
        await SignIn("member", "Herald");
        // The fleet ship is saved as the member, so it belongs to that member's fleet.
        await Api.FleetShip.Save(new FleetShip { ShipName = "Dawn", Ship = new(ship.Id) });
        await SignIn("admin", "Herald", "Recruitment");
        var navigation = Services.GetRequiredService<NavigationManager>();
        navigation.NavigateTo("/Admin/Herald");
        var site = Render<Routes>();

        // Three rows are listed before the search.
        site.WaitForAssertion(() => Assert.Equal(3, site.FindAll("tbody tr").Count), Wait);
        // The Input event with "morg" filters the list down to the one member whose first cell is
        // checked.
        site.Find("input[placeholder=Search]").Input("morg");
        site.WaitForAssertion(() => Assert.Equal("Morgan Member", site.FindAll("tbody tr").Single().Children[0].TextContent), Wait);
        site.Find("button[title=Edit]").Click();
        // "(Assigned)" shows that the member's rank is set.
        site.WaitForAssertion(() => Assert.Contains("(Assigned)", site.Markup), Wait);
        // Show loads the rank, and the form is told of it.
        await site.InvokeAsync(() => Button(site, "Show").ClickAsync(new()));
        site.WaitForAssertion(() => Assert.Contains("Sergeant (100 points reqd)", site.Markup), Wait);
        var form = site.FindComponent<ConditionalEditForm>().Instance.EditContext!;
        // After Show, the Rank field counts as modified in the form's EditContext.
        Assert.True(form.IsModified(new FieldIdentifier(form.Model, nameof(DiscordUser.Rank))));
        await site.InvokeAsync(() => Input(site, "Points").Change("150"));
        site.Find("form").Submit();
        // A successful save returns to the herald list.
        site.WaitForAssertion(() => Assert.Equal("http://localhost/Admin/Herald", navigation.Uri), Wait);
        var saved = await Api.Herald.Get(UserId("member"));
        // Points and rank name are compared together as one tuple.
        Assert.Equal((150, "Sergeant"), (saved.Points, saved.Rank?.Item?.Name));

        navigation.NavigateTo($"/Admin/Herald/View/{UserId("member")}");
        site.WaitForAssertion(() => Assert.Equal("150", Input(site, "Points").GetAttribute("value")), Wait);
        // The browser's intersection observer reports the Fleet tab as shown.
        var fleet = site.FindComponents<TabsPage>().Single(t => t.Instance.Title == "Fleet");
        await site.InvokeAsync(() => fleet.Instance.VisibilityToggle.InvokeAsync(true));
        // The cell texts join with no separator, so ship name and model read as "DawnCutlass".
        site.WaitForAssertion(() => Assert.Contains("DawnCutlass", fleet.Find("tbody").TextContent), Wait);
        // The view mode offers no Save button.
        Assert.DoesNotContain(site.FindAll("button"), b => b.TextContent == "Save");
    }

    [Fact]
    public async Task Admin_clears_a_loaded_rank_and_saves_the_member_without_one()
    {
        await SignIn("admin", "Herald", "Recruitment");
        var rank = Server.Services.GetRequiredService<Store>().Save(new Rank { Name = "Sergeant", TotalPointsRequired = 100 });
        await Api.Herald.Save(new DiscordUser { Id = UserId("member"), Rank = new(rank.Id) });
        var navigation = Services.GetRequiredService<NavigationManager>();
        navigation.NavigateTo($"/Admin/Herald/Edit/{UserId("member")}");
        var site = Render<Routes>();

        site.WaitForAssertion(() => Assert.Contains("(Assigned)", site.Markup), Wait);
        // Clear empties the rank picker, and the saved member has a null Rank.
        await site.InvokeAsync(() => Button(site, "Clear").Click());
        site.WaitForAssertion(() => Assert.Contains("(None Assigned)", site.Markup), Wait);
        site.Find("form").Submit();
        site.WaitForAssertion(() => Assert.Equal("http://localhost/Admin/Herald", navigation.Uri), Wait);
        Assert.Null((await Api.Herald.Get(UserId("member"))).Rank);
    }

    [Fact]
    public async Task Member_adds_renames_views_and_deletes_a_fleet_ship()
    {
        await SignIn("admin", "Herald", "Recruitment");
        await Api.Ship.Save(new Ship { Name = "Cutlass" });
        await SignIn("member", "Herald");
        var navigation = Services.GetRequiredService<NavigationManager>();
        navigation.NavigateTo("/Fleet");
        var site = Render<Routes>();

        // Clicking inside WaitForAssertion retries until the button exists; once Find succeeds,
        // the click runs only once.
        site.WaitForAssertion(() => site.Find("button[title='Add New']").Click(), Wait);
        site.WaitForAssertion(() => Assert.Contains("Adding Fleet ship", site.Markup), Wait);
        Input(site, "Ship Name").Change("Dawn");
        Input(site, "DSL Ship?").Change("0");
        Input(site, "Purchased In game?").Change("0");
        // Edit opens the ship picker, the first row's button picks a ship, and Close shuts the
        // modal.
        Button(site, "Edit").Click();
        site.WaitForAssertion(() => site.Find(".modal tbody button").Click(), Wait);
        Button(site, "Close").Click();
        site.Find("form").Submit();
        // Spaces are removed, so the row's cells join into "TrueFalseDawn".
        site.WaitForAssertion(() => Assert.Equal("TrueFalseDawn", site.Find("tbody tr").TextContent.Replace(" ", "").Trim()), Wait);

        site.Find("button[title=Edit]").Click();
        // Change inside the wait retries until the edit form's input exists.
        site.WaitForAssertion(() => Input(site, "Ship Name").Change("Dusk"), Wait);
        site.Find("form").Submit();
        site.WaitForAssertion(() => Assert.Contains("Dusk", site.Find("tbody").TextContent), Wait);
        site.Find("button[title=View]").Click();
        site.WaitForAssertion(() => Assert.Contains("Viewing Fleet ship \"Dusk\"", site.Markup), Wait);
        // The view mode shows the same fields, disabled.
        Assert.True(Input(site, "Ship Name").HasAttribute("disabled"));
        Button(site, "Show").Click();
        // Show loads the linked ship, whose name then appears.
        site.WaitForAssertion(() => Assert.Contains("Cutlass", site.Markup), Wait);
        Assert.DoesNotContain(site.FindAll("button"), b => b.TextContent == "Save" || b.TextContent == "Edit");

        navigation.NavigateTo("/Fleet");
        site.WaitForAssertion(() => site.Find("button[title=Delete]").Click(), Wait);
        site.WaitForAssertion(() => Button(site, "OK").Click(), Wait);
        site.WaitForAssertion(() => Assert.Empty(site.FindAll("tbody tr")), Wait);
        // The API must also report an empty fleet.
        Assert.Empty((await Api.FleetShip.GetFleet())!);
    }

    [Fact]
    public async Task Admin_refreshes_Discord_clears_the_cache_and_visits_the_alternative_site()
    {
        await SignIn("admin", "Herald", "Recruitment");
        // Points are set through the API, while the display name is changed directly in the store.
        await Api.Herald.SetPoints(UserId("member"), 40);
        Server.Services.GetRequiredService<Store>().Get<DiscordUser>(UserId("member"))!.DisplayName = "Renamed";
        Services.GetRequiredService<NavigationManager>().NavigateTo("/Admin/DiscordAdmin");
        var site = Render<Routes>();

        site.WaitForAssertion(() => Button(site, "Refresh Discord Roles"), Wait);
        await Button(site, "Refresh Discord Roles").ClickAsync(new());
        var member = await Api.Herald.Get(UserId("member"));
        // After the refresh the stored display name is back to the member's usual name, and the
        // points are still 40.
        Assert.Equal(("Morgan Member", 40), (member.DisplayName, member.Points));
        (await Http.GetAsync("/api/__builtin/__clearcache")).EnsureSuccessStatusCode();

        await Button(site, "Visit").ClickAsync(new());
        // Visit calls JavaScript's "open"; the recorded first argument is the address, which is
        // then fetched over HTTP.
        var address = (string)JSInterop.VerifyInvoke("open").Arguments[0]!;
        Assert.Contains("Alternative site #1", await Http.GetStringAsync(address));
    }
}
