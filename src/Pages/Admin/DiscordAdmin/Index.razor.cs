/*
 * Admin page, limited to the Recruitment role, whose two handlers call the Herald API: one asks
 * for a Discord refresh, the other fetches a link.
 */
using GoLive.Blazor.Controls;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using FENRADEX.Rhodius.Domain;
using System.Threading.Tasks;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.DiscordAdmin;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/DiscordAdmin")]
public partial class Index {
    #region Methods

    private async Task callRefreshData(Microsoft.AspNetCore.Components.Web.MouseEventArgs arg) {
        await Api.Herald.RefreshDiscord();
    }

    private async Task callAlternativeSite1() {
        string specLink = await Api.Herald.VisitAlternativeSite1();
        // Calls the browser's global open function with target _blank, so the returned link opens
        // in a new tab.
        await JSRuntime.InvokeVoidAsync("open", specLink, "_blank");
    }

    #endregion
}
