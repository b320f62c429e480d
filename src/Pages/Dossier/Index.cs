/*
 * Renders the signed-in user's dossier as one card with five tabs: rank progress, recent courses,
 * recent exams, recent hops and awards. OnInitializedAsync fetches a single dossier object from
 * the API into the item field, and every row and grid in the render tree reads from that field, so
 * the markup makes no requests of its own. Until the fetch completes item is null, and the card is
 * given a condition that reports whether item has arrived. Each grid pages over a collection
 * already held in item by forwarding its requests to a shared grid service. Each button navigates
 * through a PageRoutes helper.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using GoLive.Blazor.Controls;
using Humanizer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static Havit.Blazor.Components.Web.Bootstrap.BootstrapIcon;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Dossier;

/// <summary>
/// Only users in the Herald role are authorized for this route, and the role is matched by this
/// literal string.
/// </summary>
[Microsoft.AspNetCore.Authorization.Authorize(Roles = "Herald")]
[Microsoft.AspNetCore.Components.Route("/Dossier")]
public class Index : PageBase
{
	/// <summary>
	/// Holds the dossier returned by the API. It is null from construction until the await in
	/// OnInitializedAsync completes, and nothing in this class reassigns it afterwards.
	/// </summary>
	FENRADEX.MainWebsite.Web.Shared.Dossier item;
	/// <summary>
	/// The tree is built by hand with fixed sequence numbers, which Blazor's diffing uses to match
	/// nodes between renders. The numbers must stay constants tied to each call site; computing
	/// them at run time or reusing one for two nodes breaks that matching.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Card wraps the whole page; its title is fixed text and its body is the ChildContent
		// fragment supplied below.
		__builder.OpenComponent<Controls.Card>(0);
		__builder.AddComponentParameter(1, nameof(Controls.Card.Title), "Dossier");
		// The body fragments read item.CurrentUser, item.CompletedCourses and the other
		// collections without null checks, so evaluating them before the dossier loads would throw
		// a NullReferenceException. The condition is passed as a delegate rather than a bool, so
		// each call checks the field's current value.
		__builder.AddComponentParameter(2, "BodyVisibilityCondition", (Func<bool>)((() => item != null))); __builder.AddAttribute(3, nameof(Controls.Card.ChildContent), (RenderFragment)((__builder) => {
			// Five TabsPage children follow: Rank, Courses, Exams, Hops and Awards.
			__builder.OpenComponent<Controls.Tabs>(4);
			__builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) => {
				__builder2.OpenComponent<Controls.TabsPage>(6);
				__builder2.AddComponentParameter(7, nameof(Controls.TabsPage.Title), "Rank");
				// Only the Rank tab sets ShowAsDefault; none of the other tabs pass this
				// parameter.
				__builder2.AddComponentParameter(8, nameof(Controls.TabsPage.ShowAsDefault), true);
				__builder2.AddAttribute(9, "ChildContent", (RenderFragment)((__builder3) => {
					__builder3.OpenComponent<Controls.Row>(10);
					__builder3.AddComponentParameter(11, nameof(Controls.Row.Title), "Current Rank");
					__builder3.AddAttribute(12, "ChildContent", (RenderFragment)((__builder4) => {
						// Reads through CurrentUser, Rank and Item with no null-conditional
						// operators, unlike the next-rank row. The dossier is therefore expected
						// to carry a current user with a rank item.
						__builder4.AddContent(13, item.CurrentUser.Rank.Item.Name);
					}
					));
					__builder3.CloseComponent();
					// Whitespace text emitted between sibling rows. Removing it changes only the
					// spacing in the HTML output.
					__builder3.AddMarkupContent(14, "\r\n\t\t\t");
					__builder3.OpenComponent<Controls.Row>(15);
					__builder3.AddComponentParameter(16, nameof(Controls.Row.Title), "Next Rank");
					__builder3.AddAttribute(17, "ChildContent", (RenderFragment)((__builder4) => {
						// NextRank is null when the dossier carries no next rank; the row is then
						// left empty.
						__builder4.AddContent(18, item.NextRank?.Name);
					}
					));
					__builder3.CloseComponent();
					__builder3.AddMarkupContent(19, "\r\n\t\t\t");
					__builder3.OpenComponent<Controls.Row>(20);
					__builder3.AddComponentParameter(21, nameof(Controls.Row.Title), "Current Points");
					__builder3.AddAttribute(22, "ChildContent", (RenderFragment)((__builder4) => {
						// The points value is passed to AddContent as is, which turns it into text
						// with its default ToString formatting.
						__builder4.AddContent(23, item.CurrentUser.Points);
					}
					));
					__builder3.CloseComponent();
					__builder3.AddMarkupContent(24, "\r\n\t\t\t");
					__builder3.OpenComponent<Controls.Row>(25);
					__builder3.AddComponentParameter(26, nameof(Controls.Row.Title), "Hops needed for Next Rank");
					__builder3.AddAttribute(27, "ChildContent", (RenderFragment)((__builder4) => {
						// HopsRequiredForNextRank and PointsNeededForNextRank arrive precomputed
						// from the API; the page does no arithmetic on points or hops.
						__builder4.AddContent(28, item.HopsRequiredForNextRank);
					}
					));
					__builder3.CloseComponent();
					__builder3.AddMarkupContent(29, "\r\n\t\t\t");
					__builder3.OpenComponent<Controls.Row>(30);
					__builder3.AddComponentParameter(31, nameof(Controls.Row.Title), "Points needed for Next Rank");
					__builder3.AddAttribute(32, "ChildContent", (RenderFragment)((__builder4) => {
						__builder4.AddContent(33, item.PointsNeededForNextRank);
					}
					));
					__builder3.CloseComponent();
					// The promotion row exists only when the dossier marks the user eligible. The
					// check is re-run on each render, but nothing here reloads item after
					// initialization.
					if (item.EligibleForPromotion)
					{
						__builder3.OpenComponent<Controls.Row>(34);
						__builder3.AddComponentParameter(35, nameof(Controls.Row.Title), "");
						__builder3.AddAttribute(36, "ChildContent", (RenderFragment)((__builder4) => {
							__builder4.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxButton>(37);
							__builder4.AddComponentParameter(38, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Text), "Apply for promotion");
							__builder4.AddComponentParameter(39, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Color), Havit.Blazor.Components.Web.Bootstrap.ThemeColor.Secondary);
							__builder4.AddComponentParameter(40, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Icon), ArrowUpCircle);
							// Creating the callback with this as receiver makes Blazor re-render
							// this component after the handler runs. The handler ignores the mouse
							// arguments and only navigates.
							__builder4.AddComponentParameter(41, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, _ =>
							{
								// The target URL is defined by the PageRoutes helper, which is
								// given this component's NavigationManager.
								PageRoutes.Dossier_Promotion(NavigationManager, false, false);
							}));
							__builder4.CloseComponent();
						}
						));
						__builder3.CloseComponent();
					}
					// A second optional row, shown only when HasLatestPacket is true. It does not
					// depend on eligibility, so both buttons can appear together.
					if (item.HasLatestPacket)
					{
						__builder3.OpenComponent<Controls.Row>(42);
						__builder3.AddComponentParameter(43, nameof(Controls.Row.Title), "View last promotion details");
						__builder3.AddAttribute(44, "ChildContent", (RenderFragment)((__builder4) => {
							__builder4.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxButton>(45);
							__builder4.AddComponentParameter(46, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Text), "View last promotion outcome");
							__builder4.AddComponentParameter(47, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Color), Havit.Blazor.Components.Web.Bootstrap.ThemeColor.Primary);
							__builder4.AddComponentParameter(48, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Icon), InfoCircle);
							__builder4.AddComponentParameter(49, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, _ =>
							{
								// Same navigation pattern as the promotion button, through a
								// different PageRoutes helper with the same two false arguments.
								PageRoutes.Dossier_ViewLastPromotion(NavigationManager, false, false);
							}));
							__builder4.CloseComponent();
						}
						));
						__builder3.CloseComponent();
					}
				}
				));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(50, "\r\n\t\t");
				__builder2.OpenComponent<Controls.TabsPage>(51);
				__builder2.AddComponentParameter(52, nameof(Controls.TabsPage.Title), "Courses");
				__builder2.AddAttribute(53, "ChildContent", (RenderFragment)((__builder3) => {
					__builder3.OpenComponent<Controls.Row>(54);
					__builder3.AddComponentParameter(55, nameof(Controls.Row.Title), "Last 20 courses");
					__builder3.AddAttribute(56, "ChildContent", (RenderFragment)((__builder4) => {
						// The grid is given a data provider instead of an item list, so it asks
						// for rows through the delegate whenever it needs them.
						__builder4.OpenComponent<Controls.AutoRefreshingHxGrid<CourseEnrollmentDTO>>(57);
						__builder4.AddComponentParameter(58, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<CourseEnrollmentDTO>.Hover), true);
						// The lambda reads the item field when the grid calls it, not when the
						// tree is built. The request r carries the grid's paging and sorting and
						// is forwarded unchanged to Services.Grid.GetGridDataProvider2 along with
						// the completed-courses collection already fetched with the dossier.
						__builder4.AddComponentParameter(59, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<CourseEnrollmentDTO>.DataProvider), new Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<CourseEnrollmentDTO>(r => Services.Grid.GetGridDataProvider2<CourseEnrollmentDTO>(item.CompletedCourses, r)));
						// Columns is a fragment of HxGridColumn components. Each column's
						// ItemTextSelector turns one row into that cell's text.
						__builder4.AddAttribute(60, "Columns", (RenderFragment)(__builder5 =>
						{
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<CourseEnrollmentDTO>>(61);
							__builder5.AddComponentParameter(62, "HeaderText", "Course");
							__builder5.AddComponentParameter(63, "ItemTextSelector", (Func<CourseEnrollmentDTO, string>)((CourseEnrollmentDTO e) => e.CourseItemName));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(64, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<CourseEnrollmentDTO>>(65);
							__builder5.AddComponentParameter(66, "HeaderText", "Date Enrolled");
							// Humanize renders the date relative to now, so an enrollment three
							// days in the past shows as "3 days ago" rather than a timestamp. The
							// text is recomputed whenever the cell renders.
							__builder5.AddComponentParameter(67, "ItemTextSelector", (Func<CourseEnrollmentDTO, string>)((CourseEnrollmentDTO e) => e.DateEnrolled.Humanize()));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(68, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<CourseEnrollmentDTO>>(69);
							__builder5.AddComponentParameter(70, "HeaderText", "Date Completed");
							__builder5.AddComponentParameter(71, "ItemTextSelector", (Func<CourseEnrollmentDTO, string>)((CourseEnrollmentDTO e) => e.DateCompleted.Humanize()));
							__builder5.CloseComponent();
						}));
						__builder4.CloseComponent();
					}
					));
					__builder3.CloseComponent();
				}
				));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(72, "\r\n\t\t");
				__builder2.OpenComponent<Controls.TabsPage>(73);
				__builder2.AddComponentParameter(74, nameof(Controls.TabsPage.Title), "Exams");
				__builder2.AddAttribute(75, "ChildContent", (RenderFragment)((__builder3) => {
					__builder3.OpenComponent<Controls.Row>(76);
					__builder3.AddComponentParameter(77, nameof(Controls.Row.Title), "Last 20 completed exams");
					__builder3.AddAttribute(78, "ChildContent", (RenderFragment)((__builder4) => {
						__builder4.OpenComponent<Controls.AutoRefreshingHxGrid<ExamAttemptLimited>>(79);
						__builder4.AddComponentParameter(80, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<ExamAttemptLimited>.Hover), true);
						// Same provider pattern as the courses grid, over item.CompletedExams.
						__builder4.AddComponentParameter(81, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<ExamAttemptLimited>.DataProvider), new Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<ExamAttemptLimited>(r => Services.Grid.GetGridDataProvider2<ExamAttemptLimited>(item.CompletedExams, r)));
						__builder4.AddAttribute(82, "Columns", (RenderFragment)(__builder5 =>
						{
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<ExamAttemptLimited>>(83);
							__builder5.AddComponentParameter(84, "HeaderText", "Exam Name");
							__builder5.AddComponentParameter(85, "ItemTextSelector", (Func<ExamAttemptLimited, string>)((ExamAttemptLimited e) => e.ExamItemName));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(86, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<ExamAttemptLimited>>(87);
							__builder5.AddComponentParameter(88, "HeaderText", "Passed?");
							// Decision is read with a null-conditional operator, so an attempt
							// with no decision shows an empty Passed? cell instead of throwing.
							// Otherwise the cell shows the value's ToString text.
							__builder5.AddComponentParameter(89, "ItemTextSelector", (Func<ExamAttemptLimited, string>)((ExamAttemptLimited e) => e.Decision?.ToString()));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(90, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<ExamAttemptLimited>>(91);
							__builder5.AddComponentParameter(92, "HeaderText", "Taken On");
							__builder5.AddComponentParameter(93, "ItemTextSelector", (Func<ExamAttemptLimited, string>)((ExamAttemptLimited e) => e.TakenOn.Humanize()));
							__builder5.CloseComponent();
						}));
						__builder4.CloseComponent();
					}
					));
					__builder3.CloseComponent();
				}
				));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(94, "\r\n\t\t");
				__builder2.OpenComponent<Controls.TabsPage>(95);
				__builder2.AddComponentParameter(96, nameof(Controls.TabsPage.Title), "Hops");
				__builder2.AddAttribute(97, "ChildContent", (RenderFragment)((__builder3) => {
					__builder3.OpenComponent<Controls.Row>(98);
					__builder3.AddComponentParameter(99, nameof(Controls.Row.Title), "Last 20 hops");
					__builder3.AddAttribute(100, "ChildContent", (RenderFragment)((__builder4) => {
						__builder4.OpenComponent<Controls.AutoRefreshingHxGrid<HopLimited2>>(101);
						__builder4.AddComponentParameter(102, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<HopLimited2>.Hover), true);
						// Provider pattern again, this time over item.CompletedHops.
						__builder4.AddComponentParameter(103, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<HopLimited2>.DataProvider), new Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<HopLimited2>(r => Services.Grid.GetGridDataProvider2<HopLimited2>(item.CompletedHops, r)));
						__builder4.AddAttribute(104, "Columns", (RenderFragment)(__builder5 =>
						{
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<HopLimited2>>(105);
							__builder5.AddComponentParameter(106, "HeaderText", "Title");
							__builder5.AddComponentParameter(107, "ItemTextSelector", (Func<HopLimited2, string>)((HopLimited2 e) => e.Title));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(108, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<HopLimited2>>(109);
							__builder5.AddComponentParameter(110, "HeaderText", "Hop Date / Time");
							__builder5.AddComponentParameter(111, "ItemTextSelector", (Func<HopLimited2, string>)((HopLimited2 e) => e.HopDateTime.Humanize()));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(112, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<HopLimited2>>(113);
							__builder5.AddComponentParameter(114, "HeaderText", "Points Awarded");
							// ToString formats the points with the current culture's number
							// format.
							__builder5.AddComponentParameter(115, "ItemTextSelector", (Func<HopLimited2, string>)((HopLimited2 e) => e.PointsAwarded.ToString()));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(116, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<HopLimited2>>(117);
							// The template parameter is named item and shadows the page's item
							// field. Inside this fragment, item is the HopLimited2 row being
							// drawn, not the dossier, so renaming either one changes which value
							// the view button uses.
							__builder5.AddComponentParameter(118, "ItemTemplate", (RenderFragment<HopLimited2>)((item) => (__builder6) => {
								__builder6.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxButtonGroup>(119);
								__builder6.AddComponentParameter(120, "CssClass", "float-right");
								__builder6.AddAttribute(121, "ChildContent", (RenderFragment)((__builder7) => {
									__builder7.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxButton>(122);
									__builder7.AddComponentParameter(123, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Icon), EyeFill);
									__builder7.AddComponentParameter(124, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.CssClass), "btn-primary btn-sm");
									// This overload takes a parameterless action, so the click
									// arguments are discarded. The receiver is again this page.
									__builder7.AddComponentParameter(125, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.OnClick), EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () =>
									{
										// Passes the row's own Id, which the callback captures
										// from the template call, so each button opens the hop
										// shown in its row.
										PageRoutes.Hop_View(NavigationManager, item.Id, false, false);
									}));
									__builder7.AddComponentParameter(126, nameof(Havit.Blazor.Components.Web.Bootstrap.HxButton.Tooltip), "View");
									__builder7.CloseComponent();
								}
								));
								__builder6.CloseComponent();
							}
							));
							__builder5.CloseComponent();
						}));
						__builder4.CloseComponent();
					}
					));
					__builder3.CloseComponent();
				}
				));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(127, "\r\n\t\t");
				__builder2.OpenComponent<Controls.TabsPage>(128);
				__builder2.AddComponentParameter(129, nameof(Controls.TabsPage.Title), "Awards");
				__builder2.AddAttribute(130, "ChildContent", (RenderFragment)((__builder3) => {
					__builder3.OpenComponent<Controls.Row>(131);
					__builder3.AddComponentParameter(132, nameof(Controls.Row.Title), "Last 20 awards");
					__builder3.AddAttribute(133, "ChildContent", (RenderFragment)((__builder4) => {
						__builder4.OpenComponent<Controls.AutoRefreshingHxGrid<AwardedAwardLimitedDto>>(134);
						__builder4.AddComponentParameter(135, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<AwardedAwardLimitedDto>.Hover), true);
						// The awards grid uses the same provider pattern, over item.Awards.
						__builder4.AddComponentParameter(136, nameof(Havit.Blazor.Components.Web.Bootstrap.HxGrid<AwardedAwardLimitedDto>.DataProvider), new Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<AwardedAwardLimitedDto>(r => Services.Grid.GetGridDataProvider2<AwardedAwardLimitedDto>(item.Awards, r)));
						__builder4.AddAttribute(137, "Columns", (RenderFragment)(__builder5 =>
						{
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<AwardedAwardLimitedDto>>(138);
							__builder5.AddComponentParameter(139, "HeaderText", "Award");
							__builder5.AddComponentParameter(140, "ItemTextSelector", (Func<AwardedAwardLimitedDto, string>)((AwardedAwardLimitedDto e) => e.Name));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(141, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<AwardedAwardLimitedDto>>(142);
							__builder5.AddComponentParameter(143, "HeaderText", "Awarded On");
							__builder5.AddComponentParameter(144, "ItemTextSelector", (Func<AwardedAwardLimitedDto, string>)((AwardedAwardLimitedDto e) => e.AwardedOn.Humanize()));
							__builder5.CloseComponent();
							__builder5.AddMarkupContent(145, "\r\n\t\t\t\t\t\t");
							__builder5.OpenComponent<Havit.Blazor.Components.Web.Bootstrap.HxGridColumn<AwardedAwardLimitedDto>>(146);
							__builder5.AddComponentParameter(147, "HeaderText", "Awarded For Hop");
							// HopName is shown as text only. Unlike the hop grid, this grid has no
							// button column.
							__builder5.AddComponentParameter(148, "ItemTextSelector", (Func<AwardedAwardLimitedDto, string>)((AwardedAwardLimitedDto e) => e.HopName));
							__builder5.CloseComponent();
						}));
						__builder4.CloseComponent();
					}
					));
					__builder3.CloseComponent();
				}
				));
				__builder2.CloseComponent();
			}
			));
			__builder.CloseComponent();
		}));
		__builder.CloseComponent();
	}
	/// <summary>
	/// Blazor renders the component when this method first yields at its await and again when it
	/// completes. The first render therefore runs with item still null, which the card's visibility
	/// condition reports.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		// All of the page's data arrives in this one call. If it throws, the exception leaves
		// OnInitializedAsync, item stays null, and nothing here retries.
		item = await Api.Dossier.GetDossier();
	}
}
