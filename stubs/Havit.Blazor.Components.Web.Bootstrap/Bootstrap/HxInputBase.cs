// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// Base of the inputs: a Bootstrap form group with the label, the input (in an input group when
/// it has input group content) and the validation message. Works without an EditForm too.
/// </summary>
public abstract class HxInputBase<TValue> : InputBase<TValue>
{
    /// <summary>The id of the input, which the label points to.</summary>
    protected string InputId { get; } = "hx" + Guid.NewGuid().ToString("N");

    [Parameter] public string? Label { get; set; }
    [Parameter] public string? LabelCssClass { get; set; }
    /// <summary>Classes of the input element.</summary>
    [Parameter] public string? InputCssClass { get; set; }
    /// <summary>Classes of the form group around the label and the input.</summary>
    [Parameter] public new string? CssClass { get; set; }
    /// <summary>False renders the input disabled.</summary>
    [Parameter] public bool? Enabled { get; set; }
    [Parameter] public ValidationMessageMode ValidationMessageMode { get; set; } = ValidationMessageMode.Regular;
    [Parameter] public string? InputGroupStartText { get; set; }
    [Parameter] public RenderFragment? InputGroupEndTemplate { get; set; }
    [Parameter] public string? InputGroupCssClass { get; set; }

    /// <summary>"is-invalid" when the field has validation messages.</summary>
    protected string? ValidationCssClass =>
        EditContext is not null && EditContext.GetValidationMessages(FieldIdentifier).Any() ? "is-invalid" : null;

    /// <summary>Renders the input element(s).</summary>
    protected abstract void BuildInput(RenderTreeBuilder builder);

    /// <summary>Adds the attributes common to the input elements: the other attributes given, id, name and disabled (sequence numbers 1 to 4).</summary>
    protected void AddCommonInputAttributes(RenderTreeBuilder builder)
    {
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "id", InputId);
        builder.AddAttribute(3, "name", NameAttributeValue);
        builder.AddAttribute(4, "disabled", Enabled == false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("hx-form-group position-relative", CssClass));

        if (Label is not null)
        {
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "for", InputId);
            builder.AddAttribute(4, "class", Css.Join("form-label", LabelCssClass));
            builder.AddContent(5, Label);
            builder.CloseElement();
        }

        var inputGroup = InputGroupStartText is not null || InputGroupEndTemplate is not null;
        if (inputGroup)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", Css.Join("input-group", InputGroupCssClass));
            if (InputGroupStartText is not null)
            {
                builder.OpenElement(8, "span");
                builder.AddAttribute(9, "class", "input-group-text");
                builder.AddContent(10, InputGroupStartText);
                builder.CloseElement();
            }
        }

        builder.OpenRegion(11);
        BuildInput(builder);
        builder.CloseRegion();

        if (inputGroup)
        {
            builder.AddContent(12, InputGroupEndTemplate);
            builder.CloseElement();
        }

        if (EditContext is not null && ValidationMessageMode == ValidationMessageMode.Regular)
        {
            builder.OpenComponent<ValidationMessage<TValue>>(13);
            builder.AddComponentParameter(14, nameof(ValidationMessage<TValue>.For), ValueExpression);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
