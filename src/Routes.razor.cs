/*
 * Builds the app's routing tree inside a BootstrapBlazorRoot. Routes are discovered in the
 * assembly containing Program. A matched route renders through AuthorizeRouteView under cascading
 * authentication state, with MainLayout as the default layout. An unmatched address shows a fixed
 * message inside MainLayout.
 */
using BootstrapBlazor.Components;
using FENRADEX.MainWebsite.Web.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace FENRADEX.MainWebsite.Web.Client;

public class Routes : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BootstrapBlazorRoot>(0);
        // The static method group converts to a RenderFragment that BootstrapBlazorRoot renders as
        // its child content.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)RenderRouter);
        builder.CloseComponent();
    }

    private static void RenderRouter(RenderTreeBuilder builder)
    {
        // Router invokes this with the matched RouteData, and each call yields a fragment that
        // captures that routeData for AuthorizeRouteView.
        RenderFragment<RouteData> found = routeData => foundBuilder =>
        {
            foundBuilder.OpenComponent<CascadingAuthenticationState>(5);
            foundBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(viewBuilder =>
            {
                viewBuilder.OpenComponent<AuthorizeRouteView>(7);
                viewBuilder.AddComponentParameter(8, "RouteData", routeData);
                viewBuilder.AddComponentParameter(9, "DefaultLayout", typeof(MainLayout));
                viewBuilder.CloseComponent();
            }));
            foundBuilder.CloseComponent();
        };

        RenderFragment notFound = notFoundBuilder =>
        {
            notFoundBuilder.OpenComponent<CascadingAuthenticationState>(11);
            notFoundBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(layoutBuilder =>
            {
                layoutBuilder.OpenComponent<LayoutView>(13);
                layoutBuilder.AddComponentParameter(14, "Layout", typeof(MainLayout));
                layoutBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(messageBuilder =>
                {
                    messageBuilder.AddMarkupContent(16, "<p>Sorry, there's nothing at this address.</p>");
                }));
                layoutBuilder.CloseComponent();
            }));
            notFoundBuilder.CloseComponent();
        };

        // Sequence numbers are numbered across this method and the nested fragments (2–4, 5–9, 10,
        // 11–16), and each builder still sees them ascending.
        builder.OpenComponent<Router>(2);
        builder.AddComponentParameter(3, "AppAssembly", typeof(Program).Assembly);
        builder.AddAttribute(4, "Found", found);
        builder.AddAttribute(10, "NotFound", notFound);
        builder.CloseComponent();
    }
}
