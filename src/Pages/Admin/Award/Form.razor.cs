/*
 * Serves the add, edit and view pages for one award, for users in the Recruitment role. At
 * start-up the base class's DefaultUrlViewState sets the view state. loadItem fetches the award
 * for Id into model. A valid submit saves model, shows an alert and returns to the award list.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Award
{
    [Authorize(Roles = "Recruitment")]
    [Route("/Admin/Award/Add")]
    [Route("/Admin/Award/Edit/{Id}")]
    [Route("/Admin/Award/View/{Id}")]
    public partial class Form : EditablePageBase<Rhodius.Domain.Award>
    {
        protected override async Task OnInitializedAsync()
        {
            await DefaultUrlViewState();
        }

        private string getCardTitle()
        {
            return State switch
            {
                ViewState.View => "Viewing Award \"" + model?.Name + "\"",
                ViewState.Edit => "Editing Award \"" + model?.Name + "\"",
                ViewState.Add => "Adding Award"
            };
        }

        protected override async Task loadItem()
        {
            IsLoading = true;
            model = await Api.Award.Get(Id);
            IsLoading = false;
            // Re-renders so that the fetched award and the cleared loading flag both show.
            StateHasChanged();
        }

        private async Task HandleValidSubmit()
        {
            await Api.Award.Save(model);
            // The alert is raised only after Save finishes, and then navigation leaves the form.
            ShowAlert(AlertSuccess, "Item Saved", "Saved");
            PageRoutes.Admin_Award(NavigationManager);
        }
    }
}
