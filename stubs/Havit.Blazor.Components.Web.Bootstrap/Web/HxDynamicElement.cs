// Stand-in for Havit.Blazor.Components.Web (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web;

/// <summary>Renders an element named by <see cref="ElementName"/> with the other attributes given.</summary>
public class HxDynamicElement : ComponentBase
{
    [Parameter] public string ElementName { get; set; } = "div";
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object>? AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, ElementName);
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}
