/*
 * Shows a tab card of paged Hop summaries, one tab for upcoming and one for past entries, each
 * with a grid and a pager. OnInitializedAsync calls loadData, which fills the two PagedResponse
 * fields from Api.Hop.GetPagedLimited using the shared CurrentPage. BuildRenderTree reads those
 * fields: the card body stays hidden until both are set, each grid's data provider returns its
 * field as it stands, and each pager writes the chosen page back into CurrentPage. The row button
 * sends the user to the view route for that row's Id.
 */
#pragma warning disable BL0007 // Component parameters should be auto properties
using System;
using System.Threading.Tasks;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using GoLive.Saturn.Data.Abstractions;
using GoLive.Saturn.Data.Entities;
using Humanizer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.MainWebsite.Web.Client.Services;
using GoLive.Blazor.Controls;
using FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Hop
{
	/// <summary>
	/// The page answers at /Hop, and the Authorize attribute admits only users in the Herald role.
	/// </summary>
	[Route("/Hop")]
	[Authorize(Roles = "Herald")]
	public class Index : FilteredPageBase<FENRADEX.Rhodius.Domain.Hop>
	{
		/// <summary>
		/// Stays null until loadData has awaited its query; the card body condition, the Upcoming
		/// grid and its pager all read this field.
		/// </summary>
		private PagedResponse<HopLimited> upcomingHops;
		/// <summary>
		/// Same lifecycle as upcomingHops, but it feeds the Past tab and is assigned only after the
		/// upcoming query has completed.
		/// </summary>
		private PagedResponse<HopLimited> previousHops;

		/// <summary>
		/// The tree nests Card, then Tabs, then two TabsPage entries, each holding a grid and a
		/// pager. Each sequence number must stay unique and fixed for its call site, because Blazor
		/// matches frames between renders by these numbers; reusing or shifting them makes the diff
		/// pair up the wrong components.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.Card>(0);
			__builder.AddComponentParameter(1, "Title", "Operations");
			// The body shows only when both lists are present, so during the first render, or
			// after a failed load that left a field null, the body is hidden.
			__builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => upcomingHops != null && previousHops != null));
            __builder.AddAttribute(3, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.Tabs>(4);
                __builder2.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.TabsPage>(6);
                    __builder3.AddComponentParameter(7, "Title", "Upcoming");
                    // The Upcoming tab is the one selected when the page first shows.
                    __builder3.AddComponentParameter(8, "ShowAsDefault", true);
                    __builder3.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenElement(10, "div");
                        __builder4.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.AutoRefreshingHxGrid<global::FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>>(11);
                        __builder4.AddComponentParameter(12, "Hover", (bool?)true);
                        // The delegate ignores the grid's request argument and hands back whatever
                        // upcomingHops holds at that moment, wrapped in an already completed task;
                        // paging comes from the Pager and loadData, not from the grid's request.
                        __builder4.AddComponentParameter(13, "DataProvider", (Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<HopLimited>)((_) => Task.FromResult(GetGridDataProvider(upcomingHops))));
                        __builder4.AddAttribute(14, "Columns", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // The helper is called with HopLimited as its type argument, which
                            // fixes the column's item type; this column shows each row's Title.
                            __Blazor.FH.MainWebsite.Web.Client.Pages.Hop.Index.TypeInference.CreateHxGridColumn_0<HopLimited>(__builder5, 15, null, 16, "Title", 17, e => e.Title);
                            __builder5.AddMarkupContent(18, "\r\n\t\t\t\t\t\t");
                            __builder5.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>>(19);
                            __builder5.AddComponentParameter(20, "HeaderText", "Date / Time");
                            // Humanize turns the absolute HopDateTime into relative text, such as
                            // "2 hours ago" or "tomorrow", instead of a calendar date.
                            __builder5.AddComponentParameter(21, "ItemTextSelector", (System.Func<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited, string>)(e => e.HopDateTime.Humanize()));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(22, "\r\n\t\t\t\t\t\t");
                            // This column uses an ItemTemplate rather than a text selector, so
                            // each row renders its own button group built from that row's item.
                            __Blazor.FH.MainWebsite.Web.Client.Pages.Hop.Index.TypeInference.CreateHxGridColumn_1<HopLimited>(__builder5, 23, null, 24, (Microsoft.AspNetCore.Components.RenderFragment<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>)((item) => (__builder6) => {
                                __builder6.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxButtonGroup>(25);
                                __builder6.AddComponentParameter(26, "CssClass", "float-right");
                                __builder6.AddAttribute(27, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxButton>(28);
                                    __builder7.AddComponentParameter(29, "Icon", BootstrapIcon.EyeFill);
                                    __builder7.AddComponentParameter(30, "CssClass", "btn-primary btn-sm");
                                    // The lambda captures the row's item, so each button navigates
                                    // with its own Id through PageRoutes.Hop_View, passing false
                                    // for both flags.
                                    __builder7.AddComponentParameter(31, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => PageRoutes.Hop_View(NavigationManager, item.Id, false, false)));
                                    __builder7.AddComponentParameter(32, "Tooltip", "View");
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            })
                            );
                        }));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
						// The Pager gets the whole paged response, so it is added only once that
						// response exists.
						if (upcomingHops != null)
						{
                            __builder4.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.Pager>(33);
                            __builder4.AddComponentParameter(34, "Result", upcomingHops);
                            // The assignment expression yields i, so this both stores the page and
                            // returns a completed task. Both pagers write the same CurrentPage,
                            // and loadData uses that value for both lists, so a page change made
                            // in one tab also moves the other.
                            __builder4.AddComponentParameter(35, "PageChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, i => Task.FromResult(CurrentPage = i)));
                            __builder4.AddComponentParameter(36, "NumberToShow", 5);
                            __builder4.CloseComponent();
						}
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(37, "\r\n\t\t");
                    // The Past tab repeats the Upcoming layout; it differs only in reading
                    // previousHops and in its own sequence numbers.
                    __builder3.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.TabsPage>(38);
                    __builder3.AddComponentParameter(39, "Title", "Past");
                    __builder3.AddAttribute(40, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenElement(41, "div");
                        __builder4.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.AutoRefreshingHxGrid<global::FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>>(42);
                        __builder4.AddComponentParameter(43, "Hover", (bool?)true);
                        // Returns previousHops as it stands, wrapped in a completed task, ignoring
                        // the grid's request in the same way as the Upcoming grid.
                        __builder4.AddComponentParameter(44, "DataProvider", (Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<HopLimited>)((_) => Task.FromResult(GetGridDataProvider(previousHops))));
                        __builder4.AddAttribute(45, "Columns", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __Blazor.FH.MainWebsite.Web.Client.Pages.Hop.Index.TypeInference.CreateHxGridColumn_2<HopLimited>(__builder5, 46, null, 47, "Title", 48, e => e.Title);
                            __builder5.AddMarkupContent(49, "\r\n\t\t\t\t\t\t");
                            __builder5.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<global::FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>>(50);
                            __builder5.AddComponentParameter(51, "HeaderText", "Date / Time");
                            __builder5.AddComponentParameter(52, "ItemTextSelector", (System.Func<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited, string>)(e => e.HopDateTime.Humanize()));
                            __builder5.CloseComponent();
                            __builder5.AddMarkupContent(53, "\r\n\t\t\t\t\t\t");
                            __Blazor.FH.MainWebsite.Web.Client.Pages.Hop.Index.TypeInference.CreateHxGridColumn_3<HopLimited>(__builder5, 54, null, 55, (Microsoft.AspNetCore.Components.RenderFragment<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>)((item) => (__builder6) => {
                                __builder6.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxButtonGroup>(56);
                                __builder6.AddComponentParameter(57, "CssClass", "float-right");
                                __builder6.AddAttribute(58, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                    __builder7.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxButton>(59);
                                    __builder7.AddComponentParameter(60, "Icon", BootstrapIcon.EyeFill);
                                    __builder7.AddComponentParameter(61, "CssClass", "btn-primary btn-sm");
                                    __builder7.AddComponentParameter(62, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => PageRoutes.Hop_View(NavigationManager, item.Id, false, false)));
                                    __builder7.AddComponentParameter(63, "Tooltip", "View");
                                    __builder7.CloseComponent();
                                }
                                ));
                                __builder6.CloseComponent();
                            })
                            );
                        }));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
						// Same guard as the Upcoming pager: the Pager gets the response only after
						// previousHops is loaded.
						if (previousHops != null)
						{
                            __builder4.OpenComponent<global::FENRADEX.MainWebsite.Web.Client.Controls.Pager>(64);
                            __builder4.AddComponentParameter(65, "Result", previousHops);
                            __builder4.AddComponentParameter(66, "PageChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, i => Task.FromResult(CurrentPage = i)));
                            __builder4.AddComponentParameter(67, "NumberToShow", 5);
                            __builder4.CloseComponent();
						}
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }

		/// <summary>
		/// Blazor renders once before this awaited load finishes, which is why the card condition
		/// and the pager guards allow for null fields.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			await loadData();
		}

		/// <summary>
		/// Both queries use the same CurrentPage and differ only in the boolean, false for the
		/// upcoming list and true for the past list. They run one after the other, and an exception
		/// from either leaves the unassigned field at its earlier value.
		/// </summary>
		public override async Task loadData()
		{
			upcomingHops = await Api.Hop.GetPagedLimited(CurrentPage, false);
			previousHops = await Api.Hop.GetPagedLimited(CurrentPage, true);
			// Requests a re-render so that the card condition, grids and pagers see the new
			// responses, including when loadData runs outside OnInitializedAsync.
			StateHasChanged();
		}
	}
}
namespace __Blazor.FH.MainWebsite.Web.Client.Pages.Hop.Index
{
    #pragma warning disable 219
    /// <summary>
    /// Each helper opens an HxGridColumn of the type argument supplied at the call site, sets
    /// parameters at the given sequence numbers, and closes the column. The file modifier keeps the
    /// class visible only inside this file.
    /// </summary>
    file static class TypeInference
    {
        /// <summary>
        /// Builds a text column from a header string and a selector; the Title columns of both tabs
        /// are built this way.
        /// </summary>
        public static void CreateHxGridColumn_0<TItem>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, TItem __syntheticArg0, int __seq0, global::System.String __arg0, int __seq1, global::System.Func<TItem, string> __arg1)
        {
        __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<TItem>>(seq);
        __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
        __builder.AddComponentParameter(__seq1, "ItemTextSelector", __arg1);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Builds a column whose cells come from the given ItemTemplate; the View button columns
        /// use this shape.
        /// </summary>
        public static void CreateHxGridColumn_1<__T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, __T0 __syntheticArg0, int __seq0, global::Microsoft.AspNetCore.Components.RenderFragment<__T0> __arg0)
        {
        __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<__T0>>(seq);
        __builder.AddComponentParameter(__seq0, "ItemTemplate", __arg0);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Matches CreateHxGridColumn_0 parameter for parameter; the Past tab's Title column calls
        /// this one instead.
        /// </summary>
        public static void CreateHxGridColumn_2<TItem>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, TItem __syntheticArg0, int __seq0, global::System.String __arg0, int __seq1, global::System.Func<TItem, string> __arg1)
        {
        __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<TItem>>(seq);
        __builder.AddComponentParameter(__seq0, "HeaderText", __arg0);
        __builder.AddComponentParameter(__seq1, "ItemTextSelector", __arg1);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Matches CreateHxGridColumn_1 and builds the Past tab's View button column from its
        /// ItemTemplate.
        /// </summary>
        public static void CreateHxGridColumn_3<__T0>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, __T0 __syntheticArg0, int __seq0, global::Microsoft.AspNetCore.Components.RenderFragment<__T0> __arg0)
        {
        __builder.OpenComponent<global::Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<__T0>>(seq);
        __builder.AddComponentParameter(__seq0, "ItemTemplate", __arg0);
        __builder.CloseComponent();
        }
    }
    #pragma warning restore 219
}
#pragma warning restore BL0007 // Component parameters should be auto properties
