/*
 * Shows the after-action-report form for one hop and saves it. The route Id is used to load both
 * the hop and the report linked to that hop. The page then renders a card with the report notes,
 * the hop's point range shown read-only, and a grid of point nominations. In the grid, each row
 * binds its points and award straight onto the loaded model. Submitting runs HandleValidSubmit,
 * which may ask for confirmation and then saves the whole model in one call.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using FENRADEX.Rhodius.Domain;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Hop;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/Hop/SubmitAAR/{Id}")]
public class SubmitAAR : EditablePageBase<Rhodius.Domain.AfterActionReport>
{
    //Properties
    
    private Rhodius.Domain.Hop hop { get; set; }

    //Methods
    
    protected override async Task OnInitializedAsync()
    {
        // Loads directly through loadItem, so this page has a single mode, unlike the
        // Add/Edit/View routes of the HopType form.
        await loadItem();
    }

    /// <summary>
    /// Fixed at false, so the notes box, award pickers and Save button are always editable on this
    /// page.
    /// </summary>
    protected override bool Disabled
    {
        get { return false; }
    }

    protected override async Task loadItem()
    {
        // IsLoading covers both fetches and is passed to ConditionalEditForm, which receives it as
        // its loading state.
        IsLoading = true;
        // The same Id is used for both calls, so it must be the hop's id; the report is found
        // through the hop, not by its own id.
        hop = await Api.Hop.Get(Id);
        model = await Api.Hop.GetAARForHop(Id);
        IsLoading = false;
    }

    private string getCardTitle()
    {
        // Null-conditional access keeps the title renderable before loadItem finishes: with hop
        // still null the text becomes "Submit AAR for  on  (UTC)". The F specifier gives the full
        // date and time pattern of the current culture.
        return $"Submit AAR for {hop?.Title} on {hop?.HopDateTime:F} (UTC)";
    }

    private async Task HandleValidSubmit()
    {
        // The confirmation is asked only while the loaded hop has AARSubmitStarted false. If
        // ConfirmAsync returns false, the method returns before anything is saved or any
        // navigation happens.
        if(!hop.AARSubmitStarted)
            if(!await Ext.ConfirmAsync(MessageBox, "Confirm", "By being the first to submit an AAR, you're locking the attendee list, are you sure it's correct?", false, MessageBoxButtons.Abort | MessageBoxButtons.Retry, MessageBoxButtons.Abort))
                return;
        
        // Saves the whole model, including the points and awards edited in the grid, because the
        // row inputs write into model.Nominations.
        await Api.AfterActionReport.Save(model);
        ShowAlert(AlertSuccess, "Item Saved", "After Action Report has been submitted");
        // After saving, the page navigates back to the hop admin route.
        PageRoutes.Admin_Hop(NavigationManager, false, false);
    }

    //Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Card>(0);
        builder.AddComponentParameter(1, "Title", getCardTitle());
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)renderEditForm);
        builder.CloseComponent();
    }

    private void renderEditForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ConditionalEditForm>(0);
        builder.AddComponentParameter(1, "Model", model);
        builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(HandleValidSubmit)));
        builder.AddComponentParameter(3, "UseTabLoader", true);
        builder.AddComponentParameter(4, "IsLoading", IsLoading);
        // The EditContext argument is ignored, and renderFormContent reads the page's model field
        // directly.
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment<EditContext>)(context => renderFormContent));
        // Stores the rendered form instance in the inherited editForm field each time the
        // component is rendered.
        builder.AddComponentReferenceCapture(6, value => editForm = (ConditionalEditForm)value);
        builder.CloseComponent();
    }

    private void renderFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Row>(0);
        builder.AddComponentParameter(1, "Title", "Notes");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)renderNotes);
        builder.CloseComponent();

        builder.OpenComponent<Row>(3);
        builder.AddComponentParameter(4, "Title", "Point Range");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content =>
        {
            // Read-only text taken from the loaded hop, so a hop with LowerRangePoints 5 and
            // HigherRangePoints 20 shows "5 - 20". These sequence numbers start again at 0 because
            // they belong to a separate fragment builder.
            content.AddContent(0, hop.LowerRangePoints);
            content.AddContent(1, " - ");
            content.AddContent(2, hop.HigherRangePoints);
        }));
        builder.CloseComponent();

        builder.OpenComponent<Row>(6);
        builder.AddComponentParameter(7, "Title", "Point Nominations");
        builder.AddComponentParameter(8, "ChildContent", (RenderFragment)renderNominations);
        builder.CloseComponent();

        if (!Disabled)
        {
            // A plain submit button inside the form, so clicking it triggers the form submit that
            // reaches HandleValidSubmit.
            builder.AddMarkupContent(9, "<div><button type=\"submit\" class=\"btn btn-primary float-end\">Save</button></div>");
        }
    }

    private void renderNotes(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxInputTextArea>(0);
        builder.AddComponentParameter(1, "Label", "Notes");
        // Cast to bool? because the component's Enabled parameter is nullable.
        builder.AddComponentParameter(2, "Enabled", (bool?)!Disabled);
        builder.AddComponentParameter(3, "Value", model.Notes);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(value => model.Notes = value)));
        // ValueExpression gives Blazor the field identity of model.Notes for the edit context;
        // ValueChanged writes edits back to the model.
        builder.AddComponentParameter(5, "ValueExpression", (Expression<Func<string>>)(() => model.Notes));
        builder.CloseComponent();
    }

    private void renderNominations(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AutoRefreshingHxGrid<HopPointNomination>>(0);
        builder.AddComponentParameter(1, "Hover", (bool?)false);
        builder.AddComponentParameter(2, "Striped", (bool?)true);
        // The grid's rows come from model.Nominations as loaded with the report, and each grid
        // request r is passed to the shared Grid helper.
        builder.AddComponentParameter(3, "DataProvider", new GridDataProviderDelegate<HopPointNomination>(r => Grid.GetGridDataProvider2(model.Nominations, r)));
        builder.AddComponentParameter(4, "Columns", (RenderFragment)renderNominationColumns);
        builder.CloseComponent();
    }

    private void renderNominationColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxGridColumn<HopPointNomination>>(0);
        builder.AddComponentParameter(1, "HeaderText", "Name");
        // Nominee is a reference wrapper, and the displayed name is read through its Item.
        builder.AddComponentParameter(2, "ItemTextSelector", new Func<HopPointNomination, string>(e => e.Nominee.Item.DisplayName));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<HopPointNomination>>(3);
        // Each row gets its own input bound to that row's nomination object, so an edit changes
        // the entry inside model.Nominations.
        builder.AddComponentParameter(4, "ItemTemplate", (RenderFragment<HopPointNomination>)(n => cell => renderPointsInput(cell, n)));
        builder.AddComponentParameter(5, "HeaderTemplate", (RenderFragment<GridHeaderCellContext>)(header => content =>
        {
            content.AddContent(0, "Points ( Total: ");
            // The total is recomputed whenever the header renders, so nominations worth 5, 10 and
            // 0 show "Points ( Total: 15 )".
            content.AddContent(1, model.Nominations.Sum(f => f.Points));
            content.AddContent(2, " )");
        }));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<HopPointNomination>>(6);
        builder.AddComponentParameter(7, "ItemTemplate", (RenderFragment<HopPointNomination>)(n => cell => renderAwardAssignment(cell, n)));
        builder.AddComponentParameter(8, "HeaderTemplate", (RenderFragment<GridHeaderCellContext>)(header => content => content.AddContent(0, "Awards")));
        builder.CloseComponent();
    }

    private void renderPointsInput(RenderTreeBuilder builder, HopPointNomination n)
    {
        builder.OpenComponent<HxInputNumber<int>>(0);
        builder.AddComponentParameter(1, "Value", n.Points);
        // The callback assigns the new number straight to the row object, and no separate copy is
        // kept for saving.
        builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<int>(this, (Action<int>)(value => n.Points = value)));
        builder.AddComponentParameter(3, "ValueExpression", (Expression<Func<int>>)(() => n.Points));
        builder.CloseComponent();
    }

    private void renderAwardAssignment(RenderTreeBuilder builder, HopPointNomination n)
    {
        builder.OpenComponent<PopupSingleAssignmentContainer<Rhodius.Domain.Award>>(0);
        builder.AddComponentParameter(1, "DisplayName", "Award");
        builder.AddComponentParameter(2, "TextExpression", new Func<Ref<Rhodius.Domain.Award>, string>(e => e.Item.Name));
        builder.AddComponentParameter(3, "IsReadOnly", Disabled);
        // Looks up a single award by its string key, and GetPossibleValues supplies filtered pages
        // of candidates for the popup.
        builder.AddComponentParameter(4, "GetSingleValue", new Func<string, Task<Rhodius.Domain.Award>>(s => Api.Award.Get(s)));
        builder.AddComponentParameter(5, "GetPossibleValues", new Func<FENRADEX.MainWebsite.Web.Shared.PagedResponseParameters, Task<GoLive.Blazor.Controls.PagedResponse<Rhodius.Domain.Award>>>(async para => await Api.Award.GetPaged(para.CurrentPage, para.FilterText, para.PageSize)));
        builder.AddComponentParameter(6, "UnassignedDisplay", "(None)");
        builder.AddComponentParameter(7, "AssignedUnknownDisplay", "(Assigned)");
        // Binds to the nomination's award reference. "(None)" is shown when no award is set, and
        // "(Assigned)" when an award is set but its details are unknown.
        builder.AddComponentParameter(8, "Value", n.Award);
        builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<Ref<Rhodius.Domain.Award>>(this, (Action<Ref<Rhodius.Domain.Award>>)(value => n.Award = value)));
        builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<Ref<Rhodius.Domain.Award>>>)(() => n.Award));
        // Displays the chosen award by name through the reference's Item.
        builder.AddComponentParameter(11, "DisplayContent", (RenderFragment<Ref<Rhodius.Domain.Award>>)(mainContext => content => content.AddContent(0, mainContext.Item.Name)));
        builder.CloseComponent();
    }
}
