/*
 * Shows a user's paged hops from the dossier API inside a tab, and fetches the first page only
 * when the tab is first shown. loadData overrides the base page's loader and always fetches
 * whatever CurrentPage holds.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Herald;

public partial class AdditionalPanelHops : FilteredPageBase<HopLimited2>
{
	[CascadingParameter] protected TabsPage? Parent { get; set; }
	[Parameter] public DiscordUser UserToView { get; set; } = null!;
	PagedResponse<HopLimited2>? items;

	protected override async Task OnInitializedAsync()
	{
		Parent!.VisibilityToggle = EventCallback.Factory.Create<bool>(this, async b =>
		{
			// Only the first show loads. Hiding the tab, or showing it again once items is set,
			// leaves the current page as it is.
			if (b &&items == null)
			{
				await loadData();
			}
		});
	}

	public override async Task loadData()
	{
		items = await Api.Dossier.GetDossierHopsForUser(UserToView.Id, CurrentPage);
		StateHasChanged();
	}
}
