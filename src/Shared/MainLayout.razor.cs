/*
 * Holds an error boundary reference and calls Recover on it every time the layout's parameters are
 * set, so a caught rendering error is cleared on the next parameter update. It also takes injected
 * API, JS interop, HTTP, login and navigation services and a cascaded authentication state task.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;
using Havit.Blazor.Components.Web.Bootstrap;
using GoLive.Blazor.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Blazored.LocalStorage;

namespace FENRADEX.MainWebsite.Web.Client.Shared;

public partial class MainLayout : LayoutComponentBase
{
	/// <summary>
	/// Recover is skipped while this is null.
	/// </summary>
	private ErrorBoundary? errorBoundary;

    private string ErrorMessage { get; set; } = default!;

    protected override void OnParametersSet()
    {
        errorBoundary?.Recover();
    }

    /// <summary>
    /// NotNull tells the compiler these injected properties hold values once injection has run.
    /// </summary>
    [Inject] [NotNull] private ApiClient Api { get; set; }
    [Inject] [NotNull] private IJSRuntime JSRuntime { get; set; }

    [Inject] [NotNull] private HttpClient http { get; set; }
    [Inject] [NotNull] private ILoginService loginService { get; set; }
    [Inject] [NotNull] private NavigationManager UriHelper { get; set; }

    [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; } = default!;
}
