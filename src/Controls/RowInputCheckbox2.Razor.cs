/*
 * BootstrapBlazor checkbox laid out as a form row, whose label text defaults to the bound property
 * name.
 */
using Humanizer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class RowInputCheckbox2<T> : BootstrapBlazor.Components.Checkbox<T>
{
    protected override void OnParametersSet()
    {
        if (DisplayText == null && ValueExpression != null)
        {
            var expression = ValueExpression.ToString().AsMemory();
            var lastDot = expression.Span.LastIndexOf('.');
            // The slice starts at the last dot and keeps it. For an expression ending in
            // model.IsActive, the text passed to Humanize is ".IsActive".
            var property = expression[lastDot..];

            DisplayText = property.ToString().Humanize();
        }

        base.OnParametersSet();
    }
    
    [Parameter] public bool Enabled { get => !IsDisabled; set => IsDisabled = !value; }
    /// <summary>
    /// The getter returns DisplayText, including the icon markup that the setter prepended.
    /// </summary>
    [Parameter] public string Label { get => DisplayText; set => DisplayText = @"<i class=""fa fa-check""></i>" + value; } 

    protected override Task OnInitializedAsync()
    {
        ShowLabel = true;


        return base.OnInitializedAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "hx-form-group position-relative row form-group");
        // The region gives the base's sequence numbers their own scope, so they cannot clash with
        // the wrapper's 0 and 1.
        builder.OpenRegion(2);
        base.BuildRenderTree(builder);
        builder.CloseRegion();
        builder.CloseElement();
    }
}
