// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>One radio button per item of <see cref="Data"/>, labelled <see cref="ItemTextSelector"/> of it, valued <see cref="ItemValueSelector"/> of it.</summary>
public class HxRadioButtonList<TValue, TItem> : HxInputBase<TValue>
{
    [Parameter] public IEnumerable<TItem>? Data { get; set; }
    [Parameter] public Func<TItem, string>? ItemTextSelector { get; set; }
    [Parameter] public Func<TItem, TValue>? ItemValueSelector { get; set; }

    private List<TItem> items = new();

    private TValue ValueOf(TItem item) => ItemValueSelector is not null ? ItemValueSelector(item) : (TValue)(object?)item!;

    protected override void OnParametersSet()
    {
        items = Data?.ToList() ?? new();
        base.OnParametersSet();
    }

    protected override void BuildInput(RenderTreeBuilder builder)
    {
        for (var i = 0; i < items.Count; i++)
        {
            var id = InputId + "_" + i.ToString(CultureInfo.InvariantCulture);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-check");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "class", Css.Join("form-check-input", InputCssClass, ValidationCssClass));
            builder.AddAttribute(4, "type", "radio");
            builder.AddAttribute(5, "id", id);
            builder.AddAttribute(6, "name", InputId);
            builder.AddAttribute(7, "value", i.ToString(CultureInfo.InvariantCulture));
            builder.AddAttribute(8, "checked", EqualityComparer<TValue>.Default.Equals(ValueOf(items[i]), Value));
            builder.AddAttribute(9, "disabled", Enabled == false);
            builder.AddAttribute(10, "onchange", EventCallback.Factory.CreateBinder<string?>(this, value => CurrentValueAsString = value, CurrentValueAsString));
            builder.CloseElement();
            builder.OpenElement(11, "label");
            builder.AddAttribute(12, "class", "form-check-label");
            builder.AddAttribute(13, "for", id);
            builder.AddContent(14, ItemTextSelector is not null ? ItemTextSelector(items[i]) : items[i]?.ToString());
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    protected override bool TryParseValueFromString(string? value, [MaybeNullWhen(false)] out TValue result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        result = ValueOf(items[int.Parse(value!, CultureInfo.InvariantCulture)]);
        validationErrorMessage = null;
        return true;
    }
}
