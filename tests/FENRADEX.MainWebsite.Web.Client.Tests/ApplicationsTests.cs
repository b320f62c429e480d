/*
 * Runs the recruitment flow in bunit: a candidate applies on the Apply page, an admin decides or
 * overrides exam attempts, and an accepted candidate moves to the member view. Data is set up
 * through the API (Applied, Bearer) or through the rendered pages, and checks go against the
 * SiteContext server's services. The pages load asynchronously, so assertions are retried with
 * WaitForAssertion for up to Wait.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Bunit;
using FENRADEX.MainWebsite.Web;
using FENRADEX.MainWebsite.Web.Client.Pages;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

public class ApplicationsTests : SiteContext
{
    /// <summary>
    /// An upper bound only: WaitForAssertion returns as soon as its assertion passes, and fails
    /// once this much time has gone by.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// The NavigationManager the tests drive and read. The rendered Routes follows its NavigateTo
    /// calls, and Uri shows where a submit has sent the page.
    /// </summary>
    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// Gets a token from the sign-in endpoint for a code. The code is put into the address without
    /// encoding, so only plain words are passed. GetProperty throws when the reply has no token.
    /// </summary>
    private async Task<string> Token(string code) =>
        (await Http.GetFromJsonAsync<JsonElement>($"/api/signin-discord?code={code}")).GetProperty("token").GetString()!;

    /// <summary>The candidate applies through the API, answering every question.</summary>
    private async Task Applied()
    {
        // Each answer takes its first choice; an answer with an empty choice list takes "yes",
        // because FirstOrDefault gives null there.
        await Bearer("candidate");
        var input = await Api.Candidate.GetApplicationQuestions();
        input.Answers!.ForEach(a => a.Answer = a.Choices!.FirstOrDefault() ?? "yes");
        await Api.Candidate.SubmitApplication(input);
    }

    /// <summary>The client's own sign-in, with the browser's stored token played by bunit's JS interop.</summary>
    private void SignedInByClient(string token)
    {
        // The stored token is given only for the exact call localStorage.getItem("jwttoken"). The
        // client then reads it as if a browser had kept it.
        UseClientAuthentication();
        JSInterop.Setup<string>("localStorage.getItem", "jwttoken").SetResult(token);
    }

    /// <summary>Changes a field with no render in between finding it and changing it.</summary>
    private static Task Change<T>(IRenderedComponent<T> page, string selector, string value) where T : IComponent =>
        page.InvokeAsync(() => page.Find(selector).Change(value));

    [Fact]
    public async Task Apply_submit_stays_disabled_while_an_answer_is_blank()
    {
        // Once loaded, the form has three question cards, filled here through its input, select
        // and textarea. With the textarea still blank, submit stays disabled. Filling the textarea
        // is what enables it.
        await SignIn("candidate");
        var page = Render<Apply>();
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("form .card").Count), Wait);

        await Change(page, "form input", "Casey");
        await Change(page, "form select", "0");
        Assert.True(page.Find("button[type=submit]").HasAttribute("disabled"));
        await Change(page, "form textarea", "I like flying.");
        Assert.False(page.Find("button[type=submit]").HasAttribute("disabled"));
    }

    [Fact]
    public async Task Candidate_applies_and_sees_the_application_under_review()
    {
        // Signs in through the client's own stored-token path and renders the whole site rather
        // than one page.
        SignedInByClient(await Token("candidate"));
        var site = Render<Routes>();
        site.WaitForAssertion(() => Assert.Contains("Click here to get started!", site.Markup), Wait);

        // Follows the badge link whose href ends in Apply, so the test uses whatever address the
        // home page links to.
        Navigation.NavigateTo(site.Find("a.badge[href$='Apply']").GetAttribute("href")!);
        site.WaitForAssertion(() => Assert.Equal(3, site.FindAll("form .card").Count), Wait);
        await Change(site, "form input", "Casey");
        await Change(site, "form textarea", "I like flying.");
        await Change(site, "form select", "1");
        // A successful submit must land back on the root, with both the Submitted! notice and the
        // under-review message.
        site.Find("form").Submit();

        site.WaitForAssertion(() =>
        {
            Assert.Equal("http://localhost/", Navigation.Uri);
            Assert.Contains("Submitted!", site.Markup);
            Assert.Contains("Your application is currently under review", site.Markup);
        }, Wait);

        // A second application is refused while the first is under review.
        Navigation.NavigateTo("/Apply");
        site.WaitForAssertion(() => Assert.Equal(3, site.FindAll("form .card").Count), Wait);
        await Change(site, "form input", "Casey");
        await Change(site, "form textarea", "Still keen.");
        await Change(site, "form select", "1");
        site.Find("form").Submit();
        site.WaitForAssertion(() => Assert.Contains("There appears to be an error with your application", site.Markup), Wait);
        // A refused submit leaves the browser on /Apply; the error is shown in place.
        Assert.Equal("http://localhost/Apply", Navigation.Uri);
    }

    [Fact]
    public async Task Recruiter_decides_an_application_and_overrides_a_failed_attempt()
    {
        // The first application is saved with Decision false through the API, which makes it the
        // failed attempt. A second application then gives the pending one, so the list shows two
        // rows.
        await Applied();
        await Bearer("admin");
        var failed = (await Api.ExamAttempt.GetPaged()).Data.Single();
        failed.Decision = false;
        await Api.ExamAttempt.Save(failed);
        await Applied();
        await SignIn("admin", "Herald", "Recruitment");

        Navigation.NavigateTo("/Admin/ExamAttempt");
        var site = Render<Routes>();
        site.WaitForAssertion(() => Assert.Equal(2, site.FindAll("tbody tr").Count), Wait);
        var pending = site.Find("tbody tr");
        // The first row is the pending application: its first three cells, trimmed, must read
        // exactly as listed.
        Assert.Equal(["Casey Candidate", "", "True"], pending.QuerySelectorAll("td").Take(3).Select(td => td.TextContent.Trim()));
        Assert.Contains("Application", pending.TextContent);
        // ClickAsync inside InvokeAsync runs the handler on the renderer's dispatcher and awaits
        // it. Exactly one Announcement is then in the server's Store.
        await site.InvokeAsync(() => site.Find("tbody tr button[title='Announce outstanding Discord']").ClickAsync(new()));
        Assert.Single(Server.Services.GetRequiredService<Store>().All<Announcement>());
        // Clicking inside WaitForAssertion retries until the Edit button exists in the re-rendered
        // row.
        site.WaitForAssertion(() => site.Find("tbody tr button[title='Edit']").Click(), Wait);

        site.WaitForAssertion(() => Assert.Contains("Save", site.Find("form").TextContent), Wait);
        // The last input of the form gets the message text. After the save, every row, with spaces
        // removed, must contain AlexAdminFalse.
        await Change(site, "form select", "0");
        await site.InvokeAsync(() => site.FindAll("form input").Last().Change("Welcome aboard"));
        site.Find("form").Submit();
        site.WaitForAssertion(() => Assert.All(site.FindAll("tbody tr"), r => Assert.Contains("AlexAdminFalse", r.TextContent.Replace(" ", ""))), Wait);

        // Opens the failed attempt by its id. The danger button needs the modal's OK to take
        // effect. The form then shows True and no longer offers the danger button. Recalculate
        // must render no error text.
        Navigation.NavigateTo($"/Admin/ExamAttempt/View/{failed.Id}");
        site.WaitForAssertion(() => site.Find("form button.btn-danger").Click(), Wait);
        site.WaitForAssertion(() => site.FindAll(".modal button").First(b => b.TextContent.Trim() == "OK").Click(), Wait);
        site.WaitForAssertion(() => Assert.Contains("True", site.Find("form").TextContent), Wait);
        Assert.Empty(site.FindAll("form button.btn-danger"));
        await site.InvokeAsync(() => site.Find("button[title^='Recalculate']").ClickAsync(new()));
        Assert.DoesNotContain("An error has occured", site.Markup);
    }

    [Fact]
    public async Task Accepted_candidate_accepts_and_gets_the_member_view()
    {
        // The candidate's token is taken before Applied and Bearer run. The admin then accepts the
        // application through the API before the client signs in with that token.
        var candidate = await Token("candidate");
        await Applied();
        await Bearer("admin");
        var application = (await Api.ExamAttempt.GetPaged()).Data.Single();
        application.Decision = true;
        await Api.ExamAttempt.Save(application);
        SignedInByClient(candidate);

        var site = Render<Routes>();
        site.WaitForAssertion(() => Assert.Contains("Congratulations, Recruit", site.Markup), Wait);
        // An accepted candidate sees the congratulation but not yet the Dossier link. The CLICK
        // HERE anchor with href "#" is the one that takes the member view.
        Assert.DoesNotContain(site.FindAll("a"), a => a.GetAttribute("href") == "/Dossier");
        site.FindAll("a").Single(a => a.TextContent == "CLICK HERE" && a.GetAttribute("href") == "#").Click();

        site.WaitForAssertion(() =>
        {
            // After accepting, the candidate greeting is gone and the Dossier link appears.
            Assert.DoesNotContain("Welcome, candidate", site.Markup);
            Assert.Contains(site.FindAll("a"), a => a.GetAttribute("href") == "/Dossier");
        }, Wait);
    }
}
