// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// A Bootstrap button: &lt;button class="btn btn-{color} ..."&gt; with an optional icon before
/// <see cref="Text"/> and <see cref="ChildContent"/>.
/// </summary>
public class HxButton : ComponentBase
{
    [Parameter] public string? Text { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public IconBase? Icon { get; set; }
    [Parameter] public ThemeColor? Color { get; set; }
    [Parameter] public ButtonSize? Size { get; set; }
    [Parameter] public bool? Outline { get; set; }
    [Parameter] public string? CssClass { get; set; }
    /// <summary>False renders the button disabled.</summary>
    [Parameter] public bool? Enabled { get; set; }
    /// <summary>Shown as the button's title.</summary>
    [Parameter] public string? Tooltip { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    /// <summary>Other attributes; a "class" given here is added to the button's classes.</summary>
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object>? AdditionalAttributes { get; set; }

    protected virtual string ButtonType => "button";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var colorClass = Color is null ? null : (Outline == true ? "btn-outline-" : "btn-") + Color.Value.Name();
        object? extraClass = null;
        AdditionalAttributes?.TryGetValue("class", out extraClass);

        builder.OpenElement(0, "button");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "type", ButtonType);
        builder.AddAttribute(3, "class", Css.Join("btn", colorClass, Size == ButtonSize.Small ? "btn-sm" : null, CssClass, extraClass as string));
        // This stub writes the tooltip as a plain title attribute, while Havit's HxButton shows it
        // through its own HxTooltip component.
        builder.AddAttribute(4, "title", Tooltip);
        builder.AddAttribute(5, "disabled", Enabled == false);
        builder.AddAttribute(6, "onclick", OnClick);
        if (Icon is not null)
        {
            builder.OpenElement(7, "i");
            builder.AddAttribute(8, "class", Css.Join(Icon.CssClass, Text is null && ChildContent is null ? null : "me-1"));
            builder.CloseElement();
        }
        builder.AddContent(9, Text);
        builder.AddContent(10, ChildContent);
        builder.CloseElement();
    }
}

/// <summary>A <see cref="HxButton"/> that submits the enclosing form.</summary>
public class HxSubmit : HxButton
{
    protected override string ButtonType => "submit";
}

public class HxButtonGroup : ComponentBase
{
    [Parameter] public string? CssClass { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("btn-group", CssClass));
        builder.AddAttribute(2, "role", "group");
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}
