/*
 * Havit number input laid out as a Bootstrap form row, with label and input widths fixed in
 * OnInitialized. When no label is given, it is derived from the bound property name.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Components.Forms;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class RowInputNumber<T> : HxInputNumber<T>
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
            // A caller-supplied Label is kept, and only a null one is derived. Any failure during
            // derivation leaves it null.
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
