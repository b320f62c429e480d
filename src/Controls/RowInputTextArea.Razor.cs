/*
 * Havit textarea laid out as a Bootstrap form row, with the label in col-sm-2 and the input in
 * col-sm-9 w-75. A missing label is derived from the bound property name via Humanizer.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Components.Forms;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class RowInputTextArea : HxInputTextArea
{
    protected override void OnInitialized()
    {
        ValidationMessageMode = ValidationMessageMode.Regular;
        CssClass = "row form-group";
        LabelCssClass = "col-sm-2";

        InputCssClass = "col-sm-9 w-75";

        base.OnInitialized();
    }

    protected override void OnParametersSet()
    {
        try
        {
            // Skipped when the caller set Label. Errors during derivation are swallowed, leaving
            // Label null.
            if (Label is null && ValueExpression is not null)
            {
                var expression = ValueExpression.ToString().AsMemory();
                var lastDot = expression.Span.LastIndexOf('.');
                var property = expression[lastDot..];

                Label = property.ToString().Humanize();
            }
        }
        catch (Exception ex)
        {
            
        }
        base.OnParametersSet();
    }
}
