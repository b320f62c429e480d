/*
 * Renders breadcrumb list items from the inherited items collection, one li per entry, and renders
 * nothing when items is null.
 */
using GoLive.Blazor.Controls.Breadcrumb;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    public class Breadcrumb : BreadcrumbBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (items != null)
            {
                foreach (BreadcrumbItem item in items?.Items)
                {
                    // An entry with a null or whitespace Link gets a plain anchor whose
                    // "javascript:" href performs no navigation.
                    if (String.IsNullOrWhiteSpace(item.Link))
                    {
                        //No Link
                        builder.OpenElement(0, "li");
                        builder.AddAttribute(1, "class", "breadcrumb-item active");

                        builder.OpenElement(2, "a");
                        builder.AddAttribute(3, "href", "javascript:");
                        builder.AddContent(4, item.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        // A linked entry is rendered as a NavLink to item.Link; both branches mark
                        // their li with the "active" class.
                        builder.OpenElement(5, "li");
                        builder.AddAttribute(6, "class", "breadcrumb-item active");

                        builder.OpenComponent<NavLink>(7);
                        builder.AddComponentParameter(8, "href", item.Link);
                        builder.AddAttribute(9, "ChildContent", (RenderFragment)((__builder2) => {
                            __builder2.AddContent(10, item.Name);
                            ;
                        }));
                        builder.CloseComponent();
                        builder.CloseElement();
                    }
                }
            }
        }
    }
}
