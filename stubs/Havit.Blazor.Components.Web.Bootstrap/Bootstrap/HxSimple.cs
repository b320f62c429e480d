// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>&lt;div class="alert alert-{color}" role="alert"&gt;</summary>
public class HxAlert : ComponentBase
{
    [Parameter] public ThemeColor? Color { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("alert", Color is null ? null : "alert-" + Color.Value.Name()));
        builder.AddAttribute(2, "role", "alert");
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}

/// <summary>&lt;span class="badge bg-{color}"&gt;</summary>
public class HxBadge : ComponentBase
{
    [Parameter] public ThemeColor? Color { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", Css.Join("badge", Color is null ? null : "bg-" + Color.Value.Name()));
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}

/// <summary>&lt;div class="list-group"&gt;</summary>
public class HxListGroup : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "list-group");
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}

/// <summary>A list group item that is a <see cref="NavLink"/> to <see cref="Href"/>.</summary>
public class HxListGroupItemNavLink : ComponentBase
{
    [Parameter] public string? Href { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<NavLink>(0);
        builder.AddComponentParameter(1, "href", Href);
        builder.AddComponentParameter(2, "class", "list-group-item list-group-item-action");
        builder.AddComponentParameter(3, nameof(NavLink.ChildContent), ChildContent);
        builder.CloseComponent();
    }
}
