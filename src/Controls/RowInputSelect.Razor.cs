/*
 * Havit select laid out as a Bootstrap form row. Unlike its sibling inputs, it also adds
 * form-control to the input classes. A missing label is derived from the property named by
 * ValueExpression.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Components.Forms;
using System;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class RowInputSelect<TItem, TValue> : HxSelect<TItem, TValue>
{
    protected override void OnInitialized()
    {
        ValidationMessageMode = ValidationMessageMode.Regular;
        CssClass = "row form-group";
        LabelCssClass = "col-sm-2";
        
        InputCssClass = "col-sm-9 w-75 form-control";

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
                // Takes the text from the last dot onward, dot included: ".CountryId" for an
                // expression ending in model.CountryId.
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
