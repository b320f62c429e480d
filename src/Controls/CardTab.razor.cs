/*
 * Renders a card whose header holds a tab strip built from the inherited Pages. The whole card is
 * wrapped in a cascading value of this instance so descendants can reach it. Each tab links to "#"
 * plus its page Id with data-bs-toggle="tab", so switching panes happens in the browser and raises
 * no Blazor event. The body can show loading and error overlays and wraps its content in an
 * ErrorBoundary. HideContentsIfLoading drops that content while loading is shown.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    public class CardTab : TabsBase
    {
        [Parameter]
        public string Title { get; set; }
        [Parameter]
        public RenderFragment Footer { get; set; }
        /// <summary>
        /// When true, the ErrorBoundary and its content are left out for as long as ShowLoading is
        /// true.
        /// </summary>
        [Parameter]
        public bool HideContentsIfLoading { get; set; }
        [Parameter]
        public Func<bool> BodyVisibilityCondition { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder1)
        {
            // Descendants with a CardTab cascading parameter receive this instance.
            __builder1.OpenComponent<CascadingValue<CardTab>>(0);
            __builder1.AddAttribute(1, "Value", this);
            __builder1.AddAttribute(2, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder2)
            {
                __builder2.OpenElement(3, "div");
                __builder2.AddAttribute(4, "class", "card");
                __builder2.OpenElement(5, "div");
                __builder2.AddAttribute(6, "class", "card-header d-sm-flex pt-sm-0 pb-0");
                __builder2.OpenElement(7, "h6");
                __builder2.AddAttribute(8, "class", "align-self-sm-center mb-sm-0");
                __builder2.AddContent(9, Title);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(10, "\r\n			");
                __builder2.OpenElement(11, "div");
                __builder2.AddAttribute(12, "class", "ms-sm-auto");
                __builder2.OpenElement(13, "ul");
                __builder2.AddAttribute(14, "class", "nav nav-tabs nav-tabs-alt nav-tabs-highlight card-header-tabs mb-0");

                foreach (var item in Pages)
                {
                    __builder2.OpenElement(15, "li");
                    __builder2.AddAttribute(16, "class", "nav-item");
                    __builder2.OpenElement(17, "a");
                    // The pane whose id matches item.Id is shown by the tab toggle on the client.
                    __builder2.AddAttribute(18, "href", "#" + item.Id);
                    // Example: ShowAsDefault true with AdditionalParentClasses "x" gives "nav-link
                    // active x", and false gives "nav-link  x".
                    __builder2.AddAttribute(19, "class", "nav-link " + (item.ShowAsDefault ? "active" : string.Empty) + " " + AdditionalParentClasses);
                    __builder2.AddAttribute(20, "data-bs-toggle", "tab");
                    __builder2.OpenElement(21, "i");
                    __builder2.AddAttribute(22, "class", item.TitleIcon + " me-2");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(23, "\r\n                                ");
                    __builder2.AddContent(24, item.Title);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }

                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(25, "\r\n\r\n        ");
                __builder2.OpenElement(26, "div");
                __builder2.AddAttribute(27, "class", "card-body tab-content p-0");
                // The loading and error overlays are independent, so both can render at once.
                if (ShowLoading)
                {
                    __builder2.AddMarkupContent(28, "<div class=\"card-overlay\"><i class=\"spinner text-body ph-circle-notch\"></i></div>");
                }
                if (ShowError)
                {
                    __builder2.AddMarkupContent(29, "<div class=\"card-overlay bg-danger rounded-0 bg-opacity-25\"><i class=\"text-body ph-warning\"></i></div>");
                }
                // Equivalent to !HideContentsIfLoading || !ShowLoading: content is hidden only
                // when both flags are true.
                if (!HideContentsIfLoading || HideContentsIfLoading && !ShowLoading)
                {
                    // An exception thrown while rendering the content is replaced by the
                    // ErrorContent overlay.
                    __builder2.OpenComponent<ErrorBoundary>(30);
 
                    __builder2.AddAttribute(31, "ChildContent", (RenderFragment)((__builder3) => {

                        // A false condition shows a Spinner in place of ChildContent, even when
                        // loading is not shown.
                        if (BodyVisibilityCondition == null || BodyVisibilityCondition())
                        {
                            __builder3.AddContent(32, ChildContent);
                        }
                        else
                        {
                            __builder3.OpenComponent<Spinner>(33);
                            __builder3.CloseComponent();
                        }

                    ;
                    }));
                    // The exception passed in is ignored, and only a warning overlay is shown.
                    __builder2.AddAttribute(34, "ErrorContent", (RenderFragment<Exception>)((Exception context) => (__builder3) => {
                    (__builder3).AddMarkupContent(35, "<div class=\"card-overlay bg-danger text-white\"><i class=\"text-body ph-warning\"></i></div>");
                ;
                }));
                    __builder2.CloseComponent();
                }

                __builder2.CloseElement();
               
                // The footer sits outside the tab-content div and renders only when Footer is set.
                if (Footer != null)
                {
                    __builder2.OpenElement(36, "div");
                    __builder2.AddAttribute(37, "class", "card-footer d-sm-flex justify-content-sm-between align-items-sm-center py-sm-2");
                    __builder2.AddContent(38, Footer);
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
            ;
            });
            __builder1.CloseComponent();
        }
    }
}
