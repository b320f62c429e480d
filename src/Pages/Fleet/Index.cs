/*
 * Page for the Herald role that lists fleet ships. loadData fetches the fleet again and refreshes
 * the grid, and handleDelete calls it after a confirmed delete so the list shows the removal.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Fleet
{
	[Authorize(Roles = "Herald")]
	[Route("/Fleet")]
	public partial class Index : FilteredPageBase<Rhodius.Domain.FleetShip>
	{
		Card? Card { get; set; }
		private List<Rhodius.Domain.FleetShip>? items;

		protected override async Task OnInitializedAsync()
		{
			await loadState();
			await loadData();
		}

		public override async Task loadData()
		{
			await setState();
			items = await Api.FleetShip.GetFleet(default);
			// Grid can be null, so the refresh runs only when one exists; items is updated either
			// way.
			if (Grid != null)
			{
				await Grid.RefreshDataAsync();
			}
			StateHasChanged();
		}

		async Task handleDelete(Rhodius.Domain.FleetShip context)
		{
			if (await MessageBox.ConfirmAsync("Confirm", "Are you sure you want to delete " + context.ShipName + "?"))
			{
				await Api.FleetShip.DeleteShip(context.Id, default);
				ShowAlert(AlertSuccess, "Item Removed");
				await loadData();
			}
		}
	}
}
