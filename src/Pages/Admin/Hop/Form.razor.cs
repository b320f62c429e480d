/*
 * Provides the add, edit and view form for a Hop record, open only to users in the Recruitment
 * role. Initialization hands off to the base page's URL view-state logic, loadItem fills model
 * from the Hop API by Id, the card title follows State, and a valid submit saves model and then
 * returns to the Hop admin route.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Blazor.Controls;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Threading.Tasks;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Hop
{
    [Authorize(Roles = "Recruitment")]
    [Route("/Admin/Hop/Add")]
    [Route("/Admin/Hop/Edit/{Id}")]
    [Route("/Admin/Hop/View/{Id}")]
    public partial class Form : EditablePageBase<Rhodius.Domain.Hop>
    {
        protected override async Task OnInitializedAsync()
        {
            await DefaultUrlViewState();
        }

        private string getCardTitle()
        {
            return State switch
            {
                ViewState.View => $"Viewing Hop \"{model?.Title}\"",
                ViewState.Edit => $"Editing Hop \"{model?.Title}\"",
                ViewState.Add => $"Adding Hop",
            };
        }

        protected override async Task loadItem()
        {
            IsLoading = true;
            model = await Api.Hop.Get(Id);
            // Cleared after the fetch so the form's tab loader stays up until model is set.
            IsLoading = false;
            // Requests a re-render so the fetched model shows in the form.
            StateHasChanged();
        }

        private async Task HandleValidSubmit()
        {
            // If Save throws, the alert and the navigation below never run, so the user stays on
            // the form.
            await Api.Hop.Save(model);

            ShowAlert(AlertSuccess, "Item Saved", "Saved", true, 5);
            PageRoutes.Admin_Hop(NavigationManager);
        }
    }
}
