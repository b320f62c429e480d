/*
 * Blazor page to view, edit or add a fleet ship. loadItem fetches the ship by Id into model; a
 * valid submit saves model, shows a success alert, then navigates to the fleet route.
 */
using FENRADEX.MainWebsite.Web.Shared;
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Threading.Tasks;
using FENRADEX.Rhodius.Domain;
using FENRADEX.MainWebsite.Web.Client;
using FENRADEX.MainWebsite.Web.Client.Services;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web.Bootstrap;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Fleet;

public partial class Form : EditablePageBase<FENRADEX.Rhodius.Domain.FleetShip>
{
	protected override async Task OnInitializedAsync()
	{
		await DefaultUrlViewState();
	}
	private string getCardTitle()
	{
		// The null-conditional lets the title render before model has loaded.
		return State switch
		{
			ViewState.View => $"Viewing Fleet ship \"{model?.ShipName}\"",
			ViewState.Edit => $"Editing Fleet ship \"{model?.ShipName}\"",
			ViewState.Add => $"Adding Fleet ship",
		};
	}


	protected override async Task loadItem()
	{
		IsLoading = true;
		model = await Api.FleetShip.Get(Id);
		IsLoading = false;
		// Re-renders so the loaded model and the cleared loading flag show.
		StateHasChanged();
	}

	private async Task HandleValidSubmit()
	{
		await Api.FleetShip.Save(model);

		ShowAlert(AlertSuccess, "Item Saved", "Saved");

		PageRoutes.Fleet(NavigationManager);
	}


}
