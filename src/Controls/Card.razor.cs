/*
 * Lays out a card inside two wrapper divs whose classes come from parameters. It has an optional
 * header area, a title bar shown when there is a Title or RightContent, a body and an optional
 * footer. The body shows ChildContent unless BodyVisibilityCondition returns false, in which case
 * a Spinner takes its place. The outermost div is captured into ElementRef during rendering.
 */
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    public class Card :   ComponentBase
    {
        /// <summary>
        /// Assigned by element capture during rendering, so it holds no element before the first
        /// render.
        /// </summary>
        public ElementReference ElementRef { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public RenderFragment RightContent { get; set; }
        [Parameter]
        public RenderFragment FooterContent { get; set; }
        [Parameter]
        public RenderFragment HeaderContent { get; set; }
        [Parameter]
        public virtual string Title { get; set; } 
        /// <summary>
        /// Sets the tag name that HxDynamicElement renders for the title.
        /// </summary>
        [Parameter]
        public virtual string TitleElement { get; set; } = "h4";
        [Parameter]
        public virtual string ParentClass { get; set; } = "row";
        [Parameter]
        public virtual string ChildClass { get; set; } = "col-lg-12 grid-margin stretch-card ";
        [Parameter]
        public virtual string CardClass { get; set; } = "card";
        /// <summary>
        /// May stay null, which passes no class to the title element.
        /// </summary>
        [Parameter]
        public virtual string TitleClass { get; set; } 
        [Parameter]
        public virtual string CardHeaderClass { get; set; } = "card-header d-flex flex-wrap";
        /// <summary>
        /// Appended after "card-body ", so null yields just "card-body ".
        /// </summary>
        [Parameter]
        public virtual string BodyClass { get; set; }
        [Parameter]
        public virtual string FooterClass { get; set; } = "card-footer";
        [Parameter]
        public virtual string HeaderClass { get; set; } = "page-header-content";
        /// <summary>
        /// Evaluated on every render; null means the body is always shown.
        /// </summary>
        [Parameter]
        public Func<bool> BodyVisibilityCondition { get; set; }
        [Inject]
        private ConsoleLogger Logger { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", ParentClass);
            // Captures the outer div, not the card div.
            __builder.AddElementReferenceCapture(2, __value => ElementRef = __value);
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", ChildClass);

            // The header area sits above the card, inside the child wrapper, and renders only when
            // HeaderContent is set.
            if (HeaderContent != null)
            {
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", HeaderClass);
                __builder.AddContent(7, HeaderContent);
                __builder.CloseElement();
            }

            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", CardClass);
            // When only RightContent is given, the title element still renders, but it is empty.
            if (!String.IsNullOrWhiteSpace(Title) || RightContent != null)
            {
                __builder.OpenElement(10, "div");
                __builder.AddAttribute(11, "class", CardHeaderClass);

                __builder.OpenComponent<Havit.Blazor.Components.Web.HxDynamicElement>(12);
                __builder.AddComponentParameter(13, "ElementName", TitleElement);
                __builder.AddComponentParameter(14, "class", TitleClass);
                __builder.AddAttribute(15, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.AddContent(16, Title);
                ;
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(17, "\r\n                    ");

                __builder.OpenElement(18, "div");
                __builder.AddAttribute(19, "class", "float-right ml-auto");
                __builder.AddContent(20, RightContent);
                __builder.CloseElement();

                __builder.CloseElement();
            }

            __builder.OpenElement(21, "div");
            __builder.AddAttribute(22, "class", "card-body " + BodyClass);

            // A false result swaps ChildContent for a Spinner without removing the body div or the
            // footer.
            if (BodyVisibilityCondition == null || BodyVisibilityCondition())
            {
                __builder.AddContent(23, ChildContent);
            }
            else
            {
                __builder.OpenComponent<Spinner>(24);
                __builder.CloseComponent();
            }

            __builder.CloseElement();

            if (FooterContent != null)
            {
                __builder.OpenElement(25, "div");
                __builder.AddAttribute(26, "class", FooterClass);
                __builder.AddContent(27, FooterContent);
                __builder.CloseElement();
            }
            // Closes the card, then the child wrapper, then the parent wrapper.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
