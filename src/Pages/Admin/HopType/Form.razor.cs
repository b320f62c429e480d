/*
 * Adds, edits or views a hop type, chosen by the route matched: Add, Edit/{Id} or View/{Id}.
 * Initialisation is handed to the inherited DefaultUrlViewState, and the card title follows the
 * resulting State. The form binds Name and Description onto the model, validates data annotations
 * and saves through the hop type API before returning to the hop type list.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FENRADEX.Rhodius.Domain;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.HopType;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/HopType/Add")]
[Route("/Admin/HopType/Edit/{Id}")]
[Route("/Admin/HopType/View/{Id}")]
public class Form : EditablePageBase<Rhodius.Domain.HopType>
{
    //Methods

    protected override async Task OnInitializedAsync()
    {
        await DefaultUrlViewState();
    }

    private string getCardTitle()
    {
        // Any State other than View, Edit or Add throws SwitchExpressionException. With model
        // still null, the Edit title reads Editing Hop type "".
        return State switch
        {
            ViewState.View => "Viewing Hop type \"" + model?.Name + '\"',
            ViewState.Edit => "Editing Hop type \"" + model?.Name + '\"',
            ViewState.Add => "Adding Hop type",
            _ => throw new SwitchExpressionException(State)
        };
    }

    protected override async Task loadItem()
    {
        IsLoading = true;
        model = await Api.HopType.Get(Id);
        IsLoading = false;
        // Requests a re-render so the title and form show the model that was just fetched.
        StateHasChanged();
    }


    private async Task HandleValidSubmit()
    {
        // Only reached from the form's valid-submit callback, and the whole model is saved in one
        // call.
        await Api.HopType.Save(model);
        ShowAlert(AlertSuccess, "Item Saved", "Saved");
        PageRoutes.Admin_HopType(NavigationManager, false, false);
    }

    //Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Card>(0);
        builder.AddComponentParameter(1, "Title", getCardTitle());
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)renderEditForm);
        // Keeps the rendered card instance in the inherited Card field.
        builder.AddComponentReferenceCapture(3, value => Card = (Card)value);
        builder.CloseComponent();
    }

    private void renderEditForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ConditionalEditForm>(0);
        builder.AddComponentParameter(1, "Model", model);
        builder.AddComponentParameter(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(HandleValidSubmit)));
        builder.AddComponentParameter(3, "UseTabLoader", true);
        builder.AddComponentParameter(4, "IsLoading", IsLoading);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment<EditContext>)(context => renderFormContent));
        builder.AddComponentReferenceCapture(6, value => editForm = (ConditionalEditForm)value);
        builder.CloseComponent();
    }

    private void renderFormContent(RenderTreeBuilder builder)
    {
        // The validator checks the model's data annotation attributes against the edit context,
        // and the summary lists any messages they produce.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();
        builder.OpenComponent<ValidationSummary>(1);
        builder.CloseComponent();

        builder.OpenComponent<RowInputText>(2);
        builder.AddComponentParameter(3, "Label", "Name");
        // Enabled is the inverse of the inherited Disabled flag, so every input and the Save
        // button follow that one switch.
        builder.AddComponentParameter(4, "Enabled", (bool?)!Disabled);
        builder.AddComponentParameter(5, "Value", model.Name);
        builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(value => model.Name = value)));
        builder.AddComponentParameter(7, "ValueExpression", (Expression<Func<string>>)(() => model.Name));
        builder.CloseComponent();

        builder.OpenComponent<RowInputTextArea>(8);
        builder.AddComponentParameter(9, "Label", "Description");
        builder.AddComponentParameter(10, "Enabled", (bool?)!Disabled);
        builder.AddComponentParameter(11, "Value", model.Description);
        builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(value => model.Description = value)));
        builder.AddComponentParameter(13, "ValueExpression", (Expression<Func<string>>)(() => model.Description));
        builder.CloseComponent();

        if (!Disabled)
        {
            // Rendered only while inputs are enabled, so a disabled form cannot be submitted from
            // this page.
            builder.AddMarkupContent(14, "<div class=\"float-right ml-auto\"><button type=\"submit\" class=\"btn btn-primary float-end\">Save</button></div>");
        }
    }
}
