using FENRADEX.MainWebsite.Web.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using FENRADEX.Rhodius.Domain;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Shared;
using FENRADEX.MainWebsite.Web.Shared;
using Microsoft.AspNetCore.Authorization;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Ranks {
	[Authorize(Roles = InternalRoles.Recruitment)]
	[Route("/Admin/Rank/Add")]
	[Route("/Admin/Rank/Edit/{Id}")]
	[Route("/Admin/Rank/View/{Id}")]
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
				ViewState.View => "Viewing Rank \"" + model?.Name + "\"",
				ViewState.Edit => "Editing Rank \"" + model?.Name + "\"",
				ViewState.Add => "Adding Rank"
			};
		}
		
		protected override async Task loadItem() {
			IsLoading = true;
			// A null result from the API is stored as is, and the markup binds straight to model
			// members.
			model = await Api.Rank.Get(Id);
			IsLoading = false;
			// Needed because the form's fields and card title depend on model, which was set
			// after the first render.
			StateHasChanged();
		}

		private async Task HandleValidSubmit() {
			await Api.Rank.Save(model!);
			ShowAlert(AlertSuccess, "Item Saved", "Saved", true, 5);
			// Navigation happens only after Save completes, so the list shows the stored rank.
			PageRoutes.Admin_Rank(NavigationManager);
		}
	}
}
