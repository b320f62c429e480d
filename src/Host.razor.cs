/*
 * Renders the complete HTML document for the app as a component. The head holds fixed meta,
 * stylesheet and script markup followed by a HeadOutlet, and the body hosts the Routes component
 * followed by an error banner and the framework scripts. HeadOutlet runs interactively in
 * WebAssembly with the default prerendering. Routes runs in WebAssembly with prerendering turned
 * off, so page content appears only after the client runtime has loaded.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FENRADEX.MainWebsite.Web.Client;

public class Host : ComponentBase
{
    /// <summary>
    /// Emitted verbatim as one markup frame ahead of HeadOutlet, so head content supplied by pages
    /// comes after these links; the base href of "/" makes the relative "_content/..." and
    /// stylesheet paths resolve from the site root.
    /// </summary>
    private const string HeadMarkup =
        "<meta charset=\"utf-8\">\r\n" +
        "\t\t<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no\">\r\n" +
        "\t\t<base href=\"/\">\r\n" +
        "\t\t<script src=\"https://cdn.jsdelivr.net/npm/bootstrap@5.0.2/dist/js/bootstrap.bundle.min.js\" integrity=\"sha384-MrcW6ZMFYlzcLA8Nl+NtUVF0sA7MsXsP1UyJoMp4YLEuNSfAP+JcXn/tWtIaxVXM\" crossorigin=\"anonymous\"></script>\r\n" +
        "\t\t<link href=\"https://fonts.googleapis.com/css?family=Titillium+Web:300,300i,700,700i\" rel=\"stylesheet\">\r\n" +
        "\t\t<link rel=\"stylesheet\" href=\"https://cdnjs.cloudflare.com/ajax/libs/font-awesome/6.4.2/css/all.min.css\" integrity=\"sha512-z3gLpd7yknf1YoNbCzqRKc4qyor8gaKU1qmn+CShxbuBusANI9QpRohGBreCFkKxLhei6S9CQXFEbbKuqLg0DA==\" crossorigin=\"anonymous\" referrerpolicy=\"no-referrer\">\r\n" +
        "\t\t<link href=\"/css/blazor.css\" rel=\"stylesheet\">\r\n" +
        "\t\t<link href=\"/css/style.css\" rel=\"stylesheet\">\r\n" +
        "\t\t<link href=\"_content/Havit.Blazor.Components.Web.Bootstrap/defaults.css\" rel=\"stylesheet\">\r\n" +
        "\t\t<link rel=\"icon\" type=\"image/png\" href=\"/images/Eagle.png\">\r\n" +
        "\t\t<link href=\"FENRADEX.MainWebsite.Web.Client.styles.css\" rel=\"stylesheet\">\r\n" +
        "\t\t";

    /// <summary>
    /// The "blazor-error-ui" id is the element the Blazor runtime reveals on an unhandled error;
    /// blazor.web.js stays last so the markup above exists before it starts.
    /// </summary>
    private const string BodyTailMarkup =
        "<div id=\"blazor-error-ui\">\r\n" +
        "\t\t\tAn unhandled error has occurred.\r\n" +
        "\t\t\t<a href class=\"reload\">Reload</a>\r\n" +
        "\t\t\t<a class=\"dismiss\">🗙</a></div>\r\n" +
        "\t\t<script src=\"_content/BootstrapBlazor/js/bootstrap.blazor.bundle.min.js\"></script>\r\n" +
        "\t\t<script src=\"_framework/blazor.web.js\"></script>";

    /// <summary>
    /// Sequence numbers are fixed literals that rise in source order, which lets the renderer diff
    /// frames; AddComponentRenderMode takes none.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<!DOCTYPE html>\r\n");
        builder.OpenElement(1, "html");
        builder.AddAttribute(2, "lang", "en");

        builder.OpenElement(3, "head");
        builder.AddMarkupContent(4, HeadMarkup);
        builder.OpenComponent<HeadOutlet>(5);
        builder.AddComponentRenderMode(RenderMode.InteractiveWebAssembly);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(6, "\r\n\r\n\t");

        builder.OpenElement(7, "body");
        builder.OpenComponent<Routes>(8);
        // With prerender off, the server sends only a placeholder here and all routing happens on
        // the client.
        builder.AddComponentRenderMode(new InteractiveWebAssemblyRenderMode(prerender: false));
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\r\n\r\n\t\t");
        builder.AddMarkupContent(10, BodyTailMarkup);
        builder.CloseElement();

        builder.CloseElement();
    }
}
