// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>A text input, bound on change.</summary>
public class HxInputText : HxInputBase<string?>
{
    /// <summary>
    /// The element is fixed as a text input or a textarea in this stub, unlike Havit's HxInputText,
    /// whose input type can be set through a parameter.
    /// </summary>
    protected virtual string ElementName => "input";

    protected override void BuildInput(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, ElementName);
        AddCommonInputAttributes(builder);
        if (ElementName == "input")
        {
            builder.AddAttribute(5, "type", "text");
        }
        builder.AddAttribute(6, "class", Css.Join("form-control", InputCssClass, ValidationCssClass));
        builder.AddAttribute(7, "value", CurrentValueAsString);
        builder.AddAttribute(8, "onchange", EventCallback.Factory.CreateBinder<string?>(this, value => CurrentValueAsString = value, CurrentValueAsString));
        builder.CloseElement();
    }

    protected override bool TryParseValueFromString(string? value, out string? result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        result = value;
        validationErrorMessage = null;
        return true;
    }
}

/// <summary>A &lt;textarea&gt;, bound on change.</summary>
public class HxInputTextArea : HxInputText
{
    protected override string ElementName => "textarea";
}

/// <summary>A number input for integer, floating and nullable types; empty gives null.</summary>
public class HxInputNumber<TValue> : HxInputBase<TValue>
{
    protected override void BuildInput(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        AddCommonInputAttributes(builder);
        builder.AddAttribute(5, "type", "number");
        builder.AddAttribute(6, "step", "any");
        builder.AddAttribute(7, "class", Css.Join("form-control", InputCssClass, ValidationCssClass));
        builder.AddAttribute(8, "value", CurrentValueAsString);
        builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder<string?>(this, value => CurrentValueAsString = value, CurrentValueAsString));
        builder.CloseElement();
    }

    protected override string? FormatValueAsString(TValue? value) => Convert.ToString(value, CultureInfo.InvariantCulture);

    protected override bool TryParseValueFromString(string? value, [MaybeNullWhen(false)] out TValue result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        if (BindConverter.TryConvertTo(value, CultureInfo.InvariantCulture, out result))
        {
            validationErrorMessage = null;
            return true;
        }
        validationErrorMessage = $"The {DisplayName ?? Label ?? FieldIdentifier.FieldName} field must be a number.";
        return false;
    }
}

/// <summary>A date input (yyyy-MM-dd) for DateTime and DateTime?; empty gives null.</summary>
public class HxInputDate<TValue> : HxInputBase<TValue>
{
    protected override void BuildInput(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        AddCommonInputAttributes(builder);
        // This stub uses the browser's native date input with the yyyy-MM-dd format, unlike
        // Havit's HxInputDate, which renders a text input with its own calendar dropdown and
        // formats the date by culture.
        builder.AddAttribute(5, "type", "date");
        builder.AddAttribute(6, "class", Css.Join("form-control", InputCssClass, ValidationCssClass));
        builder.AddAttribute(7, "value", CurrentValueAsString);
        builder.AddAttribute(8, "onchange", EventCallback.Factory.CreateBinder<string?>(this, value => CurrentValueAsString = value, CurrentValueAsString));
        builder.CloseElement();
    }

    protected override string? FormatValueAsString(TValue? value) =>
        value is DateTime date ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : null;

    protected override bool TryParseValueFromString(string? value, [MaybeNullWhen(false)] out TValue result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        if (BindConverter.TryConvertTo(value, CultureInfo.InvariantCulture, out result))
        {
            validationErrorMessage = null;
            return true;
        }
        validationErrorMessage = $"The {DisplayName ?? Label ?? FieldIdentifier.FieldName} field must be a date.";
        return false;
    }
}
