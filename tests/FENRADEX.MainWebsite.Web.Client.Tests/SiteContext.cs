using System.Net.Http.Headers;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using Bunit;
using Bunit.TestDoubles;
using FENRADEX.MainWebsite.Web;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Alerting;
using GoLive.Blazor.Controls.Breadcrumb;
using Havit.Blazor.Components.Web;
using Ljbc1994.Blazor.IntersectionObserver;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

/// <summary>
/// Renders the client's pages with bunit, their ApiClient talking to an in-process copy of the
/// server stand-in (a fresh, empty store per test).
/// </summary>
public abstract class SiteContext : BunitContext
{
    protected WebApplicationFactory<StandInServer> Server { get; } = new();
    protected HttpClient Http { get; }
    protected ApiClient Api { get; }

    protected SiteContext()
    {
        Http = Server.CreateClient();
        Api = new ApiClient(Http);
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddSingleton(Http);
        Services.AddSingleton(Api);
        Services.AddSingleton(new ConsoleLogger());
        Services.AddHxServices();
        Services.AddBootstrapBlazor();
        Services.AddIntersectionObserver();
        Services.AddBlazoredLocalStorage();
        Services.AddSingleton<AlertService>();
        Services.AddSingleton<BreadcrumbService>();
        Services.AddSingleton<ClipboardService>();
        Services.AddScoped<JWTAuthenticationProvider>();
        Services.AddScoped<ILoginService>(sp => sp.GetRequiredService<JWTAuthenticationProvider>());
    }

    /// <summary>The client's own sign-in providers and authorization in place of bunit's fakes.</summary>
    protected void UseClientAuthentication()
    {
        Services.RemoveAll<Microsoft.AspNetCore.Authorization.IAuthorizationService>();
        Services.RemoveAll<Microsoft.AspNetCore.Authorization.IAuthorizationPolicyProvider>();
        Services.AddAuthorizationCore();
        Services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<JWTAuthenticationProvider>());
    }

    /// <summary>Signs in with one of the stand-in's codes: the bearer goes on the HttpClient, and the roles on bunit's auth state.</summary>
    protected async Task SignIn(string code, params string[] roles)
    {
        await Bearer(code);
        var auth = AddAuthorization();
        auth.SetAuthorized(code);
        auth.SetRoles(roles);
        auth.SetClaims(new System.Security.Claims.Claim("sub", UserId(code)));
    }

    /// <summary>Puts a user's token on the API calls, leaving bunit's auth state as it is.</summary>
    protected async Task Bearer(string code)
    {
        var login = await Http.GetFromJsonAsync<LoginRequest>($"/api/signin-discord?code={code}");
        Http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login!.Token);
    }

    /// <summary>The whole site, as the client's router renders it; rendered on the first navigation.</summary>
    protected IRenderedComponent<Routes> site = null!;

    protected void Go(string path)
    {
        Services.GetRequiredService<NavigationManager>().NavigateTo(path);
        site ??= Render<Routes>();
    }

    protected static string UserId(string code) => code switch
    {
        "candidate" => "64a0c0ffee0000000000c001",
        "member" => "64a0c0ffee0000000000c002",
        _ => "64a0c0ffee0000000000c003"
    };

    private record LoginRequest(string Token);

    protected override void Dispose(bool disposing)
    {
        if (disposing) Server.Dispose();
        base.Dispose(disposing);
    }
}
