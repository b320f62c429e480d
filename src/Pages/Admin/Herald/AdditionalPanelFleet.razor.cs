/*
 * Loads a user's fleet ships lazily. On initialization the component puts a callback into the
 * cascading tab parent's VisibilityToggle. The first time the tab is shown, that callback fetches
 * the fleet for UserToView and re-renders.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using GoLive.Blazor.Controls.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using GoLive.Saturn.Data.Entities;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Herald;

public partial class AdditionalPanelFleet : PageBase
{
    [CascadingParameter] protected TabsPage? Parent { get; set; }
    [Parameter] public DiscordUser UserToView { get; set; } = null!;

    List<FleetShip>? items;

    protected override async Task OnInitializedAsync() {
        Parent!.VisibilityToggle = EventCallback.Factory.Create<bool>(this, async b => {
            // Only a show event (true) while items is still null triggers the fetch, so later
            // shows reuse the loaded list and hide events do nothing.
            if(items==null&&b) {
                items=await Api.FleetShip.GetFleetForUser(UserToView.Id);
                StateHasChanged();
            }
        });
    }
}
