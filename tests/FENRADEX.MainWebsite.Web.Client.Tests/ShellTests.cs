using Bunit;
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;
using FENRADEX.MainWebsite.Web.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

public class ShellTests : SiteContext
{
    [Fact]
    public void A_good_code_signs_in_and_a_bad_one_shows_the_error()
    {
        // Must run before any render, so the router reads auth state from the JWT provider instead
        // of bunit's fakes.
        UseClientAuthentication();
        var navigation = Services.GetRequiredService<NavigationManager>();

        // Navigating before the first render makes the router open on the sign-in route.
        navigation.NavigateTo("/signin-discord?code=bad");
        var site = Render<Routes>();
        site.WaitForAssertion(() => Assert.Contains("Unable to validate code!", site.Markup), TimeSpan.FromSeconds(10));

        navigation.NavigateTo("/signin-discord?code=member");
        site.WaitForAssertion(() =>
        {
            // A good code redirects to the site root, and the header and menu then reflect the
            // signed-in member.
            Assert.Equal("http://localhost/", navigation.Uri);
            Assert.Contains("Morgan Member", site.Find("header").TextContent);
            Assert.Contains(site.FindAll("a"), a => a.GetAttribute("href") == "/Dossier");
        }, TimeSpan.FromSeconds(10));
    }

    [Theory]
    [InlineData(null, false, false)]
    [InlineData("member", true, false)]
    [InlineData("admin", true, true)]
    public async Task The_menu_offers_member_and_admin_links_by_role(string? code, bool member, bool admin)
    {
        // A null code leaves bunit's auth state without a user; admins also carry the Recruitment
        // role.
        if (code == null) AddAuthorization();
        else await SignIn(code, admin ? ["Herald", "Recruitment"] : ["Herald"]);

        var layout = Render<MainLayout>(p => p.Add(x => x.Body, b => b.AddContent(0, "body")));

        Assert.Equal(code == null, layout.FindAll("button").Any(b => b.TextContent == "Sign in"));
        Assert.Equal(member, layout.FindAll("a").Any(a => a.GetAttribute("href") == "/Dossier"));
        Assert.Equal(admin, layout.FindAll("a").Any(a => a.GetAttribute("href") == "/Admin"));
    }
}
