/*
 * Havit date input laid out as a Bootstrap form row with a two-column label. Its label defaults to
 * a humanized form of the bound property name, taken from ValueExpression.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Components.Forms;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class RowInputDateTime<T> : HxInputDate<T>
{
    protected override void OnInitialized()
    {
        ValidationMessageMode = ValidationMessageMode.Regular;
        CssClass = "row form-group";
        LabelCssClass = "col-sm-2";

        InputCssClass = "col-sm-9 w-75";
        InputGroupCssClass = "w-75";

        base.OnInitialized();
    }

    protected override void OnParametersSet()
    {
        try
        {
            if (Label is null && ValueExpression is not null)
            {
                var expression = ValueExpression.ToString().AsMemory();
                var lastDot = expression.Span.LastIndexOf('.');
                // The slice keeps the last dot. Any exception while deriving the label is
                // swallowed, and Label stays null.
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
