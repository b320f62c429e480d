/*
 * Checks the dossier and promotion pages against data the tests place in the server's store. An
 * eligible member reads the dossier, opens a hop and applies for promotion; a member short of
 * points can apply neither on the page nor through the API; a member already at the highest seeded
 * rank sees an empty next rank; and an admin grants a submitted packet, after which the member
 * sees the outcome and the new rank. Seed writes the ranks, the member's points and rank, an
 * award, a hop and a hop result. Go keeps clicking until navigation lands, because grid rows
 * re-render as their data comes in.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Bunit;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Pages = FENRADEX.MainWebsite.Web.Client.Pages;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

public class DossierTests : SiteContext
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// The manager is resolved from the client services on every use.
    /// </summary>
    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>Ranks Recruit (the member's) and Trooper (100 points, 1 hop), and one closed-out hop with an award, as the hop close-out leaves them.</summary>
    private string Seed(int points)
    {
        var store = Server.Services.GetRequiredService<Store>();
        var recruit = store.Save(new Rank { Name = "Recruit", RankOrder = 1 });
        // Trooper needs 100 points and 1 hop, so Seed(120) qualifies the member for it and
        // Seed(40) does not.
        store.Save(new Rank { Name = "Trooper", RankOrder = 2, TotalPointsRequired = 100, TotalHopsRequired = 1 });
        var member = store.Get<DiscordUser>(UserId("member"))!;
        // Points and rank are set on the object that Get returns, with no Save afterwards.
        member.Points = points;
        member.Rank = new Ref<Rank>(recruit.Id);
        var award = store.Save(new Award { Name = "Valour" });
        var hop = store.Save(new Hop { Title = "Op Dawn", HopDateTime = DateTime.UtcNow.AddDays(-2) });
        // This is one result for the member on that hop, with the same points and the award.
        store.Save(new HopResult { HopId = hop.Id!, UserId = member.Id!, Points = points, AwardId = award.Id, On = DateTime.UtcNow });
        // The id is returned for the hop's View URL check.
        return hop.Id!;
    }

    /// <summary>Clicks until the page has gone to <paramref name="to"/>: the grids re-render rows as their data comes, which can leave a found button stale.</summary>
    private void Go<T>(IRenderedComponent<T> page, Func<AngleSharp.Dom.IElement> button, string to) where T : IComponent =>
        page.WaitForAssertion(() => { if (!Navigation.Uri.EndsWith(to)) button().Click(); Assert.EndsWith(to, Navigation.Uri); }, Wait);

    [Fact]
    public async Task An_eligible_member_reads_the_dossier_and_applies_for_promotion()
    {
        var hopId = Seed(120);
        await SignIn("member", "Herald");

        var dossier = Render<Pages.Dossier.Index>();
        // All four texts must appear: the current and next rank, the hop title and the award name.
        dossier.WaitForAssertion(() => Assert.All(new[] { "Recruit", "Trooper", "Op Dawn", "Valour" }, t => Assert.Contains(t, dossier.Markup)), Wait);
        Go(dossier, () => dossier.Find("button[title=View]"), $"/Hop/View/{hopId}");
        // Single makes sure exactly one button offers the application.
        Go(dossier, () => dossier.FindAll("button").Single(b => b.TextContent.Contains("Apply for promotion")), "/Dossier/Promotion");

        var submit = Render<Pages.Dossier.SubmitPromotionPacket>();
        submit.WaitForAssertion(() => Assert.Contains("I confirm", submit.Markup), Wait);
        submit.FindAll("button").Single(b => b.TextContent.Contains("I confirm")).Click();
        submit.WaitForAssertion(() => Assert.EndsWith("/Dossier", Navigation.Uri), Wait);

        // After submitting, the rendered dossier offers the last outcome in place of a new
        // application.
        dossier = Render<Pages.Dossier.Index>();
        dossier.WaitForAssertion(() => Assert.Contains("View last promotion outcome", dossier.Markup), Wait);
        Assert.DoesNotContain("Apply for promotion", dossier.Markup);
        Go(dossier, () => dossier.FindAll("button").Single(b => b.TextContent.Contains("View last promotion outcome")), "/Dossier/ViewLastPromotion");
        var outcome = Render<Pages.Dossier.ViewPromotionPacket>();
        // The packet has no decision yet, and it targets Trooper.
        outcome.WaitForAssertion(() => Assert.Contains("(Awaiting decision)", outcome.Markup), Wait);
        Assert.Contains("Trooper", outcome.Markup);
    }

    [Fact]
    public async Task A_member_short_of_the_next_rank_cannot_apply()
    {
        // 40 points is short of Trooper's 100.
        Seed(40);
        await SignIn("member", "Herald");

        var dossier = Render<Pages.Dossier.Index>();
        dossier.WaitForAssertion(() => Assert.Contains("Trooper", dossier.Markup), Wait);
        Assert.DoesNotContain("Apply for promotion", dossier.Markup);

        var submit = Render<Pages.Dossier.SubmitPromotionPacket>();
        // The confirm button carries the "do not currently meet" text and is disabled.
        submit.WaitForAssertion(() => Assert.True(submit.FindAll("button").Single(b => b.TextContent.Contains("do not currently meet")).HasAttribute("disabled")), Wait);
        // A direct call to the endpoint must also fail, checked only as a non-success status.
        Assert.False((await Http.GetAsync("/api/Dossier/SubmitPromotionPacket")).IsSuccessStatusCode);
    }

    [Fact]
    public async Task A_member_at_the_top_rank_reads_the_dossier_with_no_next_rank()
    {
        Seed(40);
        var store = Server.Services.GetRequiredService<Store>();
        // The member is moved to Trooper, the highest RankOrder seeded, so no rank lies above.
        store.Get<DiscordUser>(UserId("member"))!.Rank = new Ref<Rank>(store.All<Rank>().Single(r => r.Name == "Trooper").Id);
        await SignIn("member", "Herald");

        var dossier = Render<Pages.Dossier.Index>();
        dossier.WaitForAssertion(() => Assert.Equal("Trooper", dossier.FindAll("label").First(l => l.TextContent == "Current Rank").NextElementSibling!.TextContent), Wait);
        // The element after the "Next Rank" label is empty.
        Assert.Equal("", dossier.FindAll("label").First(l => l.TextContent == "Next Rank").NextElementSibling!.TextContent);
    }

    [Fact]
    public async Task The_admin_grants_a_promotion_packet()
    {
        Seed(120);
        await SignIn("admin", "Herald", "Recruitment");
        // The packet is submitted through the API under the member's bearer, and the admin's
        // bearer is restored for the admin pages.
        await Bearer("member");
        await Api.Dossier.SubmitPromotionPacket();
        await Bearer("admin");

        var list = Render<Pages.Admin.Promotion.Index>();
        list.WaitForAssertion(() => Assert.Contains("Morgan Member", list.Markup), Wait);
        // Before any decision, a cell of the packet list reads "False".
        Assert.Contains("False", list.Find("tbody").TextContent);
        var id = Server.Services.GetRequiredService<Store>().All<PromotionPacket>().Single().Id;
        Go(list, () => list.Find("button[title=View]"), $"/Admin/PromotionPacket/View/{id}");

        var view = Render<Pages.Admin.Promotion.Form>(p => p.Add(x => x.Id, id));
        view.WaitForAssertion(() => Assert.Contains("Reviewer", view.Markup), Wait);
        // The view mode of the form has no submit button.
        Assert.Empty(view.FindAll("button[type=submit]"));

        Go(list, () => list.Find("button[title=Edit]"), $"/Admin/PromotionPacket/Edit/{id}");
        var edit = Render<Pages.Admin.Promotion.Form>(p => p.Add(x => x.Id, id));
        edit.WaitForElement("select", Wait);
        // Option "0" of the decision select is what the member later sees as "Granted".
        await edit.InvokeAsync(() => edit.Find("select").Change("0"));
        await edit.InvokeAsync(() => edit.Find("input[name='model.DecisionExplanation']").Change("Well earned"));
        edit.Find("form").Submit();
        edit.WaitForAssertion(() => Assert.EndsWith("/Admin/PromotionPacket", Navigation.Uri), Wait);

        await Bearer("member");
        var outcome = Render<Pages.Dossier.ViewPromotionPacket>();
        outcome.WaitForAssertion(() => Assert.Contains("Granted", outcome.Markup), Wait);
        Assert.Contains("Well earned", outcome.Markup);
        var dossier = Render<Pages.Dossier.Index>();
        // The granted packet raises the member's current rank to Trooper.
        dossier.WaitForAssertion(() => Assert.Equal("Trooper", dossier.FindAll("label").First(l => l.TextContent == "Current Rank").NextElementSibling!.TextContent), Wait);
    }
}
