/*
 * Completes a sign-in callback by reading the code query value and exchanging it through the
 * site's /api/signin-discord endpoint for a token. It then passes that token to the login service
 * and navigates to the root. A non-blank JustShowPage makes it do nothing, and a blank code goes
 * straight to the root. Exceptions are logged and set the error flag rather than propagating.
 */
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;
using FENRADEX.MainWebsite.Web.Shared.OAuth2;
using GoLive.Blazor.Controls;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Json;

namespace FENRADEX.MainWebsite.Web.Client.Pages;

[Route("/signin-discord")]
public partial class HandleDiscordLogin : ComponentBase
{
    [Parameter, SupplyParameterFromQuery(Name = "code")]
    public string? Code { get; set; }

    [Parameter, SupplyParameterFromQuery(Name = "JustShowPage")]
    public string? JustShowPage { get; set; }

    [Inject] private ConsoleLogger consoleLogger { get; set; }
    [Inject] private ILoginService loginService { get; set; }
    [Inject] private HttpClient client { get; set; }
    [Inject] private NavigationManager navManager { get; set; }

    /// <summary>
    /// Set only when the exchange or login throws.
    /// </summary>
    private bool error = false;

    protected override async Task OnParametersSetAsync()
    {
	    if (!string.IsNullOrWhiteSpace(JustShowPage)) return;

	    if (string.IsNullOrWhiteSpace(Code))
	    {
		    navManager.NavigateTo("/", false);
		    return;
	    }

	    try
	    {
			// A JSON null body leaves jwt null, so the dereference below throws and ends up in the
			// catch.
			var jwt = await client.GetFromJsonAsync<LoginRequestContent>("/api/signin-discord?Code=" + Code);
		    await loginService.Login(jwt!.Token);
            navManager.NavigateTo("/", false);
        }
        catch (Exception e)
	    {
		    consoleLogger.LogError(e.ToString());
		    error = true;
	    }
    }
}
