using FENRADEX.MainWebsite.Web.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using GoLive.Saturn.Api.Client;
using FENRADEX.Rhodius.Domain;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Shared;
using FENRADEX.MainWebsite.Web.Shared;
using Microsoft.AspNetCore.Authorization;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Ranks {
	[Authorize(Roles = InternalRoles.Recruitment)]
	[Route(Routes.Admin_Rank_Add)]
	[Route(Routes.Admin_Rank_Edit)]
	[Route(Routes.Admin_Rank_View)]
	public partial class Form : EditablePageBase<Rank> {		
		/// <summary>
		/// Route parameters decide the state: with no id the form opens for adding, otherwise the
		/// rank is loaded for viewing or editing.
		/// </summary>
		protected override async Task OnInitializedAsync() {
			await DefaultUrlViewState();
		}

		private string getCardTitle() {
			return State switch
			{
				ViewState.View => "Viewing Rank \"" + Entity?.Name + "\"",
				ViewState.Edit => "Editing Rank \"" + Entity?.Name + "\"",
				ViewState.Add => "Adding Rank"
			};
		}
		
		protected override async Task loadItem() {
			IsLoading = true;
			var result = await Api.Rank.Get(Id);
			// A null result from the API is stored as is, and the markup binds straight to Entity
			// members.
			Entity = result!;
			IsLoading = false;
			// Needed because the form's fields and card title depend on Entity, which was set
			// after the first render.
			StateHasChanged();
		}

		private async Task HandleValidSubmit() {
			await Api.Rank.Save(Entity!);
			ShowAlert(AlertSuccess, "Item Saved", "Saved", true, 5);
			// Navigation happens only after Save completes, so the list shows the stored rank.
			PageRoutes.Admin_Rank(NavigationManager);
		}
	}
}
