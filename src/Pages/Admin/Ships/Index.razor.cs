/*
 * Admin ships list for the Recruitment role: it loads a filtered page of ships from the API after
 * state setup, and deletes a ship after confirmation before reloading the list.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using GoLive.Blazor.Controls;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Ships;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/Ship")]
public partial class Index : FilteredPageBase<Ship>
{
    #region Overrides

    PagedResponse<Ship> items;
    Card Card { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // loadData reads CurrentPage, FilterText and PageSize, so whatever loadState sets must be
        // in place before the first fetch.
        await loadState();
        await loadData();
    }

    public override async Task loadData()
    {
        await setState();
        items = await Api.Ship.GetPaged(CurrentPage, FilterText, PageSize);
        // Grid can still be null before the first render, so the refresh is skipped then.
        if (Grid != null) await Grid.RefreshDataAsync();
        StateHasChanged();
    }
    #endregion

    #region Event Handlers
    async Task handleDelete(Ship context)
    {
        // Declining the prompt leaves the ship untouched.
        if (await MessageBox.ConfirmAsync("Confirm", $"Are you sure you want to delete {context.Name}?"))
        {
            await Api.Ship.Delete(context.Id);

            ShowAlert(AlertSuccess, "Item Removed");

            // Reloading refetches the current page so the removed ship disappears.
            await loadData();
        }
    }

    #endregion
}
