/*
 * A Blazor page for users in the Recruitment role that edits which verified members attended a
 * Hop, chosen by the Id in the route. BuildRenderTree draws a card holding a form. The form's body
 * comes from renderAttendees, a popup picker of Discord users whose choices are written straight
 * into model.VerifiedMembersAttended. loadItem replaces model with the Hop fetched from
 * Api.Hop.Get. Once the form is submitted as valid, HandleValidSubmit saves the whole model, shows
 * a success alert and navigates to the Hop admin route.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using FENRADEX.Rhodius.Domain;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web;
using FENRADEX.Rhodius.Domain.Discord;
using FENRADEX.MainWebsite.Web.Shared;
using GoLive.Blazor.Controls;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Hop
{
    [Authorize(Roles = "Recruitment")]
    [Route("/Admin/Hop/EditAttendees/{Id}")]
    public class EditAttendees : EditablePageBase<FENRADEX.Rhodius.Domain.Hop>
    {
        /// <summary>
        /// The sequence numbers are literal constants for each call site so Blazor's diffing can
        /// match frames between renders, and they must stay fixed rather than computed.
        /// renderAttendees carries on from 17 and the Save button uses 37.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Card>(0);
            builder.AddComponentParameter(1, "Title", getCardTitle());
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
            {
                cardBuilder.OpenComponent<ConditionalEditForm>(3);
                cardBuilder.AddComponentParameter(4, "Model", model);
                cardBuilder.AddComponentParameter(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(HandleValidSubmit)));
                cardBuilder.AddComponentParameter(6, "UseTabLoader", true);
                cardBuilder.AddComponentParameter(7, "IsLoading", IsLoading);
                // The fragment is given the form's EditContext but does not use it, and reads
                // model directly instead.
                cardBuilder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    formBuilder.OpenComponent<DataAnnotationsValidator>(9);
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(10, "\r\n        ");
                    formBuilder.OpenComponent<ValidationSummary>(11);
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(12, "\r\n\r\n        ");
                    formBuilder.OpenComponent<Row>(13);
                    formBuilder.AddComponentParameter(14, "Title", "Attendees");
                    formBuilder.AddComponentParameter(15, "ContentCssClass", "col-sm-9 p-0");
                    formBuilder.AddAttribute(16, "ChildContent", (RenderFragment)renderAttendees);
                    formBuilder.CloseComponent();
                    // The same Disabled flag is passed as IsReadOnly to the picker in
                    // renderAttendees, so a read-only view locks the picker and offers no Save
                    // button.
                    if (!Disabled)
                    {
                        formBuilder.AddMarkupContent(37, "<div><button type=\"submit\" class=\"btn btn-primary float-end\">Save</button></div>");
                    }
                }));
                // Stores the rendered form instance in editForm after each render, so other code
                // can reach it.
                cardBuilder.AddComponentReferenceCapture(38, value => editForm = (ConditionalEditForm)value);
                cardBuilder.CloseComponent();
            }));
            // Stores the rendered Card instance in the Card member in the same way.
            builder.AddComponentReferenceCapture(39, value => Card = (Card)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Selections are held as Ref&lt;DiscordUser&gt;. GetSingleValue resolves a list of strings
        /// into users through Api.Herald.Populate. GetPossibleValues fetches one page of candidates
        /// from Api.Herald.GetPaged, using the control's page number, filter text and page size.
        /// </summary>
        private void renderAttendees(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PopupAssignmentContainer<DiscordUser>>(17);
            builder.AddComponentParameter(18, "DisplayName", "Attendees");
            // The null-conditional chain gives null instead of throwing when a Ref is null or its
            // Item has not been populated.
            builder.AddComponentParameter(19, "SingleTextExpression", new Func<Ref<DiscordUser>, string>(it => it?.Item?.DisplayName));
            builder.AddComponentParameter(20, "IsReadOnly", Disabled);
            builder.AddComponentParameter(21, "GetSingleValue", new Func<List<string>, Task<List<DiscordUser>>>(list => Api.Herald.Populate(list)));
            builder.AddComponentParameter(22, "GetPossibleValues", new Func<PagedResponseParameters, Task<PagedResponse<DiscordUser>>>(async parameters =>
                await Api.Herald.GetPaged(parameters.CurrentPage, parameters.FilterText, parameters.PageSize)));
            builder.AddComponentParameter(23, "UnassignedDisplay", "(None Assigned)");
            builder.AddComponentParameter(24, "AssignedUnknownDisplay", "(Assigned)");
            // Value, ValueChanged and ValueExpression together make up the two-way binding.
            // ValueExpression tells the form which model field the picker edits.
            builder.AddComponentParameter(25, "Value", model.VerifiedMembersAttended);
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<List<Ref<DiscordUser>>>(this, new Action<List<Ref<DiscordUser>>>(value =>
            {
                // Replaces the list reference, so the grid below and the saved model both see the
                // new selection.
                model.VerifiedMembersAttended = value;
            })));
            builder.AddComponentParameter(27, "ValueExpression", (Expression<Func<List<Ref<DiscordUser>>>>)(() => model.VerifiedMembersAttended));
            // The grid is built from mainContext, the selection handed in by the picker, and not
            // from model, so it shows what the picker currently holds.
            builder.AddAttribute(28, "DisplayContent", (RenderFragment<List<Ref<DiscordUser>>>)(mainContext => gridBuilder =>
            {
                gridBuilder.OpenComponent<AutoRefreshingHxGrid<Ref<DiscordUser>>>(29);
                gridBuilder.AddComponentParameter(30, "Hover", (bool?)true);
                gridBuilder.AddComponentParameter(31, "DataProvider", new GridDataProviderDelegate<Ref<DiscordUser>>(request =>
                    Grid.GetGridDataProvider2<Ref<DiscordUser>>(mainContext, request)));
                gridBuilder.AddComponentParameter(32, "Striped", (bool?)true);
                gridBuilder.AddAttribute(33, "Columns", (RenderFragment)(columnBuilder =>
                {
                    columnBuilder.OpenComponent<HxGridColumn<Ref<DiscordUser>>>(34);
                    columnBuilder.AddComponentParameter(35, "HeaderText", "Name");
                    // The same null-safe selector used for the picker text, so unpopulated entries
                    // show an empty cell.
                    columnBuilder.AddComponentParameter(36, "ItemTextSelector", new Func<Ref<DiscordUser>, string>(h => h?.Item?.DisplayName));
                    columnBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        
        protected override async Task OnInitializedAsync()
        {
            await DefaultUrlViewState();
        }

        string getCardTitle()
        {
            // Before loadItem completes, model is a new Hop and the concatenation treats the null title
            // as empty, giving: Editing attendees for Hop "".
            return "Editing attendees for Hop \""+model?.Title+"\"";
        }

        /// <summary>
        /// IsLoading goes to ConditionalEditForm, which shows its tab loader while the fetch runs.
        /// </summary>
        protected override async Task loadItem()
        {
            IsLoading = true;
            
            model = await Api.Hop.Get(Id);

            IsLoading = false;
            // Asks for a re-render so the card title and attendee grid show the loaded Hop.
            StateHasChanged();
        }

        private async Task HandleValidSubmit()
        {
            // Saves the entire Hop, not just the attendee list, and waits for it before the alert
            // and navigation.
            await Api.Hop.Save(model);
            ShowAlert(AlertSuccess, "Item Saved", "Saved", true, 5);
            PageRoutes.Admin_Hop(NavigationManager, false,false);
        }
        
    }
}
