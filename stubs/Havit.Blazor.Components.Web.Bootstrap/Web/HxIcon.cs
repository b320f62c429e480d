// Stand-in for Havit.Blazor.Components.Web (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web;

public class HxIcon : ComponentBase
{
    [Parameter] public IconBase? Icon { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Icon is not null)
        {
            builder.OpenElement(0, "i");
            builder.AddAttribute(1, "class", Icon.CssClass);
            builder.CloseElement();
        }
    }
}
