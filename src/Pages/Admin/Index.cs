/*
 * Renders the admin landing page as a Card titled "Admin Panel". The card's body is one div
 * holding twelve anchor links, and each link wraps a fixed icon-and-heading row. Every href comes
 * from a PageRoutes method, so link targets follow what those methods return instead of paths
 * written here. The component keeps no state of its own, so each render produces the same tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin;

/// <summary>
/// Registers the component for the /Admin path; no other route attribute is declared on it.
/// </summary>
[Route("/Admin")]
public class Index : ComponentBase
{

	/// <inheritdoc />
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Each integer passed to the builder is a sequence number that the renderer uses to match
		// frames between renders, so each call keeps its own fixed number; adding a link means
		// giving the new calls numbers that do not clash with the ones after them.
		__builder.OpenComponent<Controls.Card>(0);
		// Title is a plain string parameter of Card, so the heading is the same on every render.
		__builder.AddComponentParameter(1, "Title", "Admin Panel");
		// The card body is a RenderFragment with its own builder, __builder2; it runs whenever
		// Card renders its ChildContent, not when this method runs.
		__builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
			__builder2.OpenElement(3, "div");
			// The single wrapping div carries "card solid mb-0", so all twelve links sit inside
			// one inner card within the outer Card.
			__builder2.AddAttribute(4, "class", "card solid mb-0");
			__builder2.OpenElement(5, "a");
			// The href is computed by calling PageRoutes.Admin_AfterActionReport() on every
			// render, so a change to that method's result moves the link without touching this
			// page.
			__builder2.AddAttribute(6, "href", PageRoutes.Admin_AfterActionReport());
			// AddMarkupContent inserts the string as raw HTML rather than escaped text; the icon
			// class and heading here are literals, and the block sits inside the anchor so the
			// whole row is clickable.
			__builder2.AddMarkupContent(7, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-flag-checkered m-3\"></i></div>\r\n\t\t\t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">After Action Reports</h5></div></div></div>");
			// Closes the anchor opened just above; each OpenElement needs a matching CloseElement
			// before the next sibling starts, or the following links would nest inside this one.
			__builder2.CloseElement();
			// Whitespace-only markup between anchors reproduces the source layout and affects only
			// inline spacing.
			__builder2.AddMarkupContent(8, "\r\n\r\n\t\t");
			__builder2.OpenElement(9, "a");
			__builder2.AddAttribute(10, "href", PageRoutes.Admin_Award());
			__builder2.AddMarkupContent(11, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-award m-3\"></i></div>\r\n\t\t\t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Awards</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(12, "\r\n\r\n\t\t");
			__builder2.OpenElement(13, "a");
			__builder2.AddAttribute(14, "href", PageRoutes.Admin_Course());
			__builder2.AddMarkupContent(15, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-book-open-reader m-3\"></i></div>\r\n\t\t\t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Courses</h5></div></div></div>");
			__builder2.CloseElement();
			// This spacer differs from its neighbours only by an extra tab-indented blank line;
			// its rendered effect is the same whitespace gap.
			__builder2.AddMarkupContent(16, "\r\n\t\t\r\n\t\t");
			__builder2.OpenElement(17, "a");
			__builder2.AddAttribute(18, "href", PageRoutes.Admin_Exam());
			__builder2.AddMarkupContent(19, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-chalkboard-user m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Exams</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(20, "\r\n\r\n\t\t");
			__builder2.OpenElement(21, "a");
			__builder2.AddAttribute(22, "href", PageRoutes.Admin_ExamAttempt());
			__builder2.AddMarkupContent(23, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-user-graduate m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Exam Attempts</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(24, "\r\n\r\n\t\t");
			__builder2.OpenElement(25, "a");
			__builder2.AddAttribute(26, "href", PageRoutes.Admin_Herald());
			__builder2.AddMarkupContent(27, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-person-military-rifle m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Heralds</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(28, "\r\n\r\n\t\t");
			__builder2.OpenElement(29, "a");
			__builder2.AddAttribute(30, "href", PageRoutes.Admin_Hop());
			__builder2.AddMarkupContent(31, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-plane-departure m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Hops</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(32, "\r\n\r\n\t\t");
			__builder2.OpenElement(33, "a");
			__builder2.AddAttribute(34, "href", PageRoutes.Admin_HopType());
			__builder2.AddMarkupContent(35, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-highlighter m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Hop Types</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(36, "\r\n\r\n\t\t");
			__builder2.OpenElement(37, "a");
			__builder2.AddAttribute(38, "href", PageRoutes.Admin_PromotionPacket());
			__builder2.AddMarkupContent(39, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-user-astronaut m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Promotions</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(40, "\r\n\r\n\t\t");
			__builder2.OpenElement(41, "a");
			__builder2.AddAttribute(42, "href", PageRoutes.Admin_Rank());
			__builder2.AddMarkupContent(43, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-cubes-stacked m-3\"></i></div>\r\n\t\t\t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Ranks</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(44, "\r\n\t\t\r\n\t\t");
			__builder2.OpenElement(45, "a");
			__builder2.AddAttribute(46, "href", PageRoutes.Admin_Ship());
			__builder2.AddMarkupContent(47, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-rocket m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Ships</h5></div></div></div>");
			__builder2.CloseElement();
			__builder2.AddMarkupContent(48, "\r\n\r\n\t\t");
			__builder2.OpenElement(49, "a");
			// Discord Admin is the last link; a new entry added after it needs sequence numbers
			// above 51 and must come before the closing div.
			__builder2.AddAttribute(50, "href", PageRoutes.Admin_DiscordAdmin());
			__builder2.AddMarkupContent(51, "<div class=\"row align-items-center\"><div class=\"col-2 text-center\"><i class=\"fa fa-fw fa-2x fa-bomb m-3\"></i></div>\r\n        \t\t<div class=\"col-10\"><div class=\"card-body\"><h5 class=\"card-title mb-0\">Discord Admin</h5></div></div></div>");
			__builder2.CloseElement();
			// Closes the wrapping div opened at sequence 3, after all twelve anchors.
			__builder2.CloseElement();
		}));
		// Ends the Card component opened at sequence 0; its ChildContent attribute has to be added
		// between OpenComponent and this call.
		__builder.CloseComponent();
	}
}
