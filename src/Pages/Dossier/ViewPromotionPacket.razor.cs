/*
 * Shows the status of the user's most recent promotion packet. On initialization it loads the
 * packet from the dossier API into item, and the card then renders the target rank, the decision
 * and, when present, its explanation. Decision is a nullable bool read as three states: null means
 * awaiting a decision, true means granted and false means not successful.
 */
using System;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.MainWebsite.Web.Client.Controls;
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Routing;
using Havit.Blazor.Components.Web.Bootstrap;
using System.Threading.Tasks;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Dossier
{
	[Microsoft.AspNetCore.Authorization.Authorize( Roles =  "Herald")]
	[Route("/Dossier/ViewLastPromotion")]
	public class ViewPromotionPacket : EditablePageBase<PromotionPacket>
	{
		private PromotionPacket item;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Card>(0);
			builder.AddComponentParameter(1, "Title", "View Promotion Packet Status");
			builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => item != null));
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(body =>
			{
				body.OpenComponent<Row>(4);
				body.AddComponentParameter(5, "Title", "Promotion to rank");
				// Null-conditional access renders an empty row instead of throwing when the packet
				// has no next rank or its wrapped item is missing.
				body.AddAttribute(6, "ChildContent", (RenderFragment)(row => row.AddContent(7, item.NextRank?.Item?.Name)));
				body.CloseComponent();
				body.AddMarkupContent(8, "\r\n\t");

				body.OpenComponent<Row>(9);
				body.AddComponentParameter(10, "Title", "Decision");
				body.AddAttribute(11, "ChildContent", (RenderFragment)(row =>
				{
					if (item.Decision.HasValue)
					{
						if (item.Decision.Value)
						{
							row.AddMarkupContent(12, "<div>Granted</div>");
						}
						else
						{
							row.AddMarkupContent(13, "<div>You were not successful on this occasion</div>");
						}
					}
					else
					{
						row.AddMarkupContent(14, "<div>(Awaiting decision)</div>");
					}
				}));
				body.CloseComponent();

				// The explanation row needs both a decision and non-blank text, so an explanation
				// attached to a pending packet is not shown.
				if (item.Decision.HasValue && !string.IsNullOrWhiteSpace(item.DecisionExplanation))
				{
					body.OpenComponent<Row>(15);
					body.AddComponentParameter(16, "Title", "Explanation");
					body.AddAttribute(17, "ChildContent", (RenderFragment)(row => row.AddContent(18, item.DecisionExplanation)));
					body.CloseComponent();
				}
			}));
			builder.CloseComponent();
		}
		
		protected override async Task OnInitializedAsync()
		{
			await loadItem();
		}
		/// <summary>
		/// Replaces item after the awaited call; until then the card body stays gated on item being
		/// non-null.
		/// </summary>
		protected override async Task loadItem()
		{
			IsLoading = true;
			item = await Api.Dossier.GetLatestPromotionPacket();
			IsLoading = false;
		}

	}
}
