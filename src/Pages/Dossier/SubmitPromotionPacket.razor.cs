/*
 * Renders the promotion page for users in the Herald role. On initialization it fetches the
 * promotion requirements from the dossier API into item. It then builds a card listing the current
 * and next rank, outstanding points, hops and exams, and any additional requirements. The item
 * field is the only state the render tree and the grid's data provider read, and it stays null
 * until the fetch completes. When the requirements report eligibility, a confirm button submits
 * the packet: success shows an alert and navigates to the dossier, while failure logs the error
 * and shows an error alert.
 */
using System;
using FENRADEX.Rhodius.Domain;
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

namespace FENRADEX.MainWebsite.Web.Client.Pages.Dossier
{
	[Microsoft.AspNetCore.Authorization.Authorize( Roles =  "Herald")]
	[Route("/Dossier/Promotion")]
	public class SubmitPromotionPacket : EditablePageBase<PromotionRequirements>
	{
		/// <summary>
		/// Null until loadItem finishes, yet every body fragment below dereferences it without a
		/// null check.
		/// </summary>
		private PromotionRequirements item;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Card>(0);
			builder.AddComponentParameter(1, "Title", "Promotion Packet");
			// Passed as a delegate so that item is re-read whenever the condition is evaluated,
			// rather than its value being captured now, while it may still be null.
			builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => item != null));
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(body =>
			{
				body.OpenComponent<Row>(4);
				body.AddComponentParameter(5, "Title", "Current Rank");
				body.AddAttribute(6, "ChildContent", (RenderFragment)(row => row.AddContent(7, item.CurrentRank.Name)));
				body.CloseComponent();
				body.AddMarkupContent(8, "\r\n\t");

				body.OpenComponent<Row>(9);
				body.AddComponentParameter(10, "Title", "Next Rank");
				body.AddAttribute(11, "ChildContent", (RenderFragment)(row => row.AddContent(12, item.NextRank.Name)));
				body.CloseComponent();
				body.AddMarkupContent(13, "\r\n\t");

				body.OpenComponent<Row>(14);
				body.AddComponentParameter(15, "Title", "Points Outstanding");
				// Clamps negative values for display, so a surplus such as -3 points shows as 0.
				body.AddAttribute(16, "ChildContent", (RenderFragment)(row => row.AddContent(17, Math.Max(0, item.PointsOutstanding))));
				body.CloseComponent();
				body.AddMarkupContent(18, "\r\n\t");

				body.OpenComponent<Row>(19);
				body.AddComponentParameter(20, "Title", "Hops Outstanding");
				body.AddAttribute(21, "ChildContent", (RenderFragment)(row => row.AddContent(22, item.HopsOutstanding)));
				body.CloseComponent();
				body.AddMarkupContent(23, "\r\n\t");

				body.OpenComponent<Row>(24);
				body.AddComponentParameter(25, "Title", "Exams Outstanding");
				body.AddAttribute(26, "ChildContent", (RenderFragment)(row =>
				{
					row.OpenComponent<AutoRefreshingHxGrid<Rhodius.Domain.Exam>>(27);
					row.AddComponentParameter(28, "Hover", (bool?)true);
					// The grid gets its rows from the exam list already loaded with the
					// requirements, read from item on each request, rather than from a separate
					// dossier call.
					row.AddComponentParameter(29, "DataProvider", new GridDataProviderDelegate<Rhodius.Domain.Exam>(request => Grid.GetGridDataProvider2<Rhodius.Domain.Exam>(item.ExamsOutstanding, request)));
					row.AddAttribute(30, "Columns", (RenderFragment)(columns =>
					{
						columns.OpenComponent<HxGridColumn<Rhodius.Domain.Exam>>(31);
						columns.AddComponentParameter(32, "HeaderText", "Exam Name");
						columns.AddComponentParameter(33, "ItemTextSelector", new Func<Rhodius.Domain.Exam, string>(e => e.Name));
						columns.CloseComponent();
					}));
					row.CloseComponent();
				}));
				body.CloseComponent();

				if (!string.IsNullOrWhiteSpace(item.AdditionalRequirements))
				{
					body.OpenComponent<Row>(34);
					body.AddComponentParameter(35, "Title", "Additional Requirements");
					body.AddAttribute(36, "ChildContent", (RenderFragment)(row => row.AddContent(37, item.AdditionalRequirements)));
					body.CloseComponent();
				}

				// Each conditional branch uses its own sequence numbers (34–37, 38–42, 43–45) so
				// the renderer's diff can match frames correctly when a row or button appears or
				// disappears between renders.
				if (item.Eligible)
				{
					body.OpenComponent<HxButton>(38);
					body.AddComponentParameter(39, "Text", "I confirm that I meet the above criteria and I wish to apply for promotion");
					body.AddComponentParameter(40, "Color", (ThemeColor?)ThemeColor.Warning);
					body.AddComponentParameter(41, "Icon", BootstrapIcon.ExclamationDiamond);
					body.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, submitPromotionPacket));
					body.CloseComponent();
				}
				else
				{
					body.OpenComponent<HxButton>(43);
					body.AddComponentParameter(44, "Text", "Unfortunately, you do not currently meet the required criteria for a promotion");
					// Rendered disabled and with no OnClick, so ineligible users see the reason
					// but cannot submit.
					body.AddComponentParameter(45, "Enabled", (bool?)false);
					body.CloseComponent();
				}
			}));
			builder.CloseComponent();
		}
		
		protected override async Task OnInitializedAsync()
		{
			await loadItem();
		}
		protected override async Task loadItem()
		{
			IsLoading = true;
			item = await Api.Dossier.GetPromotionRequirements();
			IsLoading = false;
		}

		/// <summary>
		/// Calls the API with no arguments, so none of the displayed requirements are sent back
		/// with the submission.
		/// </summary>
		private async Task submitPromotionPacket()
		{
			try
			{
				await Api.Dossier.SubmitPromotionPacket();
			}
			catch(Exception ex)
			{
				Logger.LogError($"Error on submit {ex.ToString()}");
				ShowAlert(AlertDanger, "Error", "There was an error submitting this promotion packet", true, 30);

				// Returning here skips the success alert and the navigation, leaving the user on
				// this page.
				return;
			}
			ShowAlert(AlertSuccess, "Success", "Your promotion packet has been submitted",true,30);
			// The page is left for the dossier only after a submit that threw nothing.
			PageRoutes.Dossier(NavigationManager, false);
		}
	}
}
