// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// A &lt;select&gt; with one option per item of <see cref="Data"/> (its text is the item's
/// ToString()); the value of an item is <see cref="ValueSelector"/> of it, or the item itself.
/// An empty option labelled <see cref="NullText"/> comes first when NullText is set or the value
/// type can be null.
/// </summary>
public class HxSelect<TValue, TItem> : HxInputBase<TValue>
{
    [Parameter] public IEnumerable<TItem>? Data { get; set; }
    [Parameter] public Func<TItem, TValue>? ValueSelector { get; set; }
    [Parameter] public string? NullText { get; set; }

    private List<TItem> items = new();

    private TValue ValueOf(TItem item) => ValueSelector is not null ? ValueSelector(item) : (TValue)(object?)item!;

    protected override void OnParametersSet()
    {
        items = Data?.ToList() ?? new();
        base.OnParametersSet();
    }

    protected override void BuildInput(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "select");
        AddCommonInputAttributes(builder);
        builder.AddAttribute(5, "class", Css.Join("form-select", InputCssClass, ValidationCssClass));
        builder.AddAttribute(6, "value", CurrentValueAsString);
        builder.AddAttribute(7, "onchange", EventCallback.Factory.CreateBinder<string?>(this, value => CurrentValueAsString = value, CurrentValueAsString));
        if (NullText is not null || default(TValue) is null)
        {
            builder.OpenElement(8, "option");
            builder.AddAttribute(9, "value", "");
            builder.AddContent(10, NullText);
            builder.CloseElement();
        }
        for (var i = 0; i < items.Count; i++)
        {
            builder.OpenElement(11, "option");
            builder.AddAttribute(12, "value", i.ToString(CultureInfo.InvariantCulture));
            builder.AddContent(13, items[i]?.ToString());
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>The index of the item whose value is <paramref name="value"/>; empty when none is.</summary>
    protected override string? FormatValueAsString(TValue? value)
    {
        var index = items.FindIndex(item => EqualityComparer<TValue>.Default.Equals(ValueOf(item), value));
        return index < 0 ? "" : index.ToString(CultureInfo.InvariantCulture);
    }

    protected override bool TryParseValueFromString(string? value, [MaybeNullWhen(false)] out TValue result, [NotNullWhen(false)] out string? validationErrorMessage)
    {
        result = string.IsNullOrEmpty(value) ? default! : ValueOf(items[int.Parse(value, CultureInfo.InvariantCulture)]);
        validationErrorMessage = null;
        return true;
    }
}
