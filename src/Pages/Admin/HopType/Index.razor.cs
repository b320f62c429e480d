/*
 * Admin page, limited to the Recruitment role, that lists hop types in pages filtered by
 * FilterText and PageSize and lets a user delete one after confirming. Initialization calls
 * loadState before the first load. Each load calls setState, fetches the page, refreshes the grid
 * if there is one and re-renders, and a delete reloads the list the same way.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Pages;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using GoLive.Blazor.Controls;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using BootstrapBlazor.Components;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.HopType;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/HopType")]
public partial class Index : FilteredPageBase<Rhodius.Domain.HopType> {

	PagedResponse<Rhodius.Domain.HopType>? items;

	private Controls.Card Card { get; set; } = null!;

	protected override async Task OnInitializedAsync()
	{
		await loadState();
		await loadData();
	}

	public override async Task loadData()
	{
		await setState();
		items = await Api.HopType.GetPaged(CurrentPage, FilterText, PageSize);
		// The grid is refreshed only when it exists; otherwise the re-render alone shows the new
		// items.
		if (Grid != null)
			await Grid.RefreshDataAsync();
		StateHasChanged();
	}

	private async Task handleDelete(Rhodius.Domain.HopType context)
	{
		// If the user declines, nothing is deleted, no alert is shown and the list is not
		// reloaded.
		if (await MessageBox.ConfirmAsync("Confirm", $"Are you sure you want to delete {context.Name}?"))
		{
			await Api.HopType.Delete(context.Id);
			this.ShowAlert(AlertSuccess, "Item Removed");
			await loadData();
		}
	}
}
