/*
 * Admin page that lists after-action reports in a paged, searchable grid, open only to users in
 * the Recruitment role. The render tree is written by hand: a Card whose header holds a search box
 * and a refresh button, and whose body holds the grid and, once data exists, a pager. Loading runs
 * through the base class. The search box sets FilterText and the pager sets CurrentPage, and each
 * setter calls loadData, which saves the settings to local storage and then fetches the matching
 * page from the API. On start, the saved settings are restored before the first fetch.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;

using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using GoLive.Saturn.Data.Entities;

using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using AfterActionReportEntity = FENRADEX.Rhodius.Domain.AfterActionReport;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.AfterActionReport
{
    [Authorize(Roles = "Recruitment")]
    [Route("/Admin/AfterActionReport")]
    public class Index : FilteredPageBase<AfterActionReportEntity>
    {
       /// <summary>
       /// The last page returned by the API; it stays null until the first fetch finishes, which
       /// keeps the pager hidden. The grid reads its rows from here rather than calling the API
       /// itself.
       /// </summary>
       private PagedResponse<FENRADEX.Rhodius.Domain.AfterActionReport> items;
       /// <summary>
       /// Set by the reference capture at the end of BuildRenderTree once the Card has rendered.
       /// </summary>
       private Card Card { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers must stay constant for each code position and rise in code order so
            // the renderer can diff frames; gaps such as the missing 11, 27, 31 and 35 do no harm.
            builder.OpenComponent<Card>(0);
            builder.AddComponentParameter(1, "Title", "After action report");
            builder.AddAttribute(2, "RightContent", (RenderFragment)(rightContent =>
            {
                rightContent.OpenElement(3, "div");
                rightContent.AddAttribute(4, "class", "input-group input-group-sm");
                rightContent.OpenComponent<DebounceTextBox>(5);
                // Assigning FilterText goes through the base setter, which resets the page to 1
                // and calls loadData, so each value the box reports starts a new fetch.
                rightContent.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, s => FilterText = s));
                rightContent.AddComponentParameter(7, "Value", FilterText);
                rightContent.AddComponentParameter(8, "class", "form-control form-control-sm pull-right");
                rightContent.AddComponentParameter(9, "placeholder", "Search");
                rightContent.AddComponentParameter(10, "aria-controls", "order-listing");
                rightContent.CloseComponent();
                rightContent.OpenElement(12, "button");
                rightContent.AddAttribute(13, "type", "button");
                rightContent.AddAttribute(14, "class", "btn btn-outline-secondary btn-sm");
                // Refresh re-runs loadData with the current page, filter and size, which also
                // saves those settings again.
                rightContent.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => await loadData())));
                rightContent.AddAttribute(16, "title", "Refresh Data");
                rightContent.AddMarkupContent(17, "<i class=\"fa fa-refresh\"></i>");
                rightContent.CloseElement();
                rightContent.CloseElement();
            }));
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(19, "div");
                content.OpenComponent<AutoRefreshingHxGrid<AfterActionReportEntity>>(20);
                content.AddComponentParameter(21, "Hover", (bool?)true);
                // The grid's request is ignored and the already-fetched items are passed on, so
                // paging and filtering are decided in loadData, not by the grid.
                content.AddComponentParameter(22, "DataProvider", new GridDataProviderDelegate<AfterActionReportEntity>(_ => Task.FromResult(this.GetGridDataProvider<AfterActionReportEntity>(items))));
                content.AddAttribute(23, "Columns", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<HxGridColumn<AfterActionReportEntity>>(24);
                    columns.AddComponentParameter(25, "HeaderText", "Hop");
                    // The null-conditional chain gives null cell text when the report has no hop
                    // or the hop has no item.
                    columns.AddComponentParameter(26, "ItemTextSelector", new Func<AfterActionReportEntity, string>(e => e.Hop?.Item?.Title));
                    columns.CloseComponent();

                    columns.OpenComponent<HxGridColumn<AfterActionReportEntity>>(28);
                    columns.AddComponentParameter(29, "HeaderText", "Hop Date");
                    // Invariant culture keeps the date text the same whatever the browser locale
                    // is.
                    columns.AddComponentParameter(30, "ItemTextSelector", new Func<AfterActionReportEntity, string>(e => e.Hop?.Item?.HopDateTime.ToString(CultureInfo.InvariantCulture)));
                    columns.CloseComponent();

                    columns.OpenComponent<HxGridColumn<AfterActionReportEntity>>(32);
                    columns.AddComponentParameter(33, "HeaderText", "# of attendees");
                    columns.AddComponentParameter(34, "ItemTextSelector", new Func<AfterActionReportEntity, string>(e => e.Nominations.Count.ToString()));
                    columns.CloseComponent();

                    columns.OpenComponent<HxGridColumn<AfterActionReportEntity>>(36);
                    columns.AddComponentParameter(37, "ItemTemplate", (RenderFragment<AfterActionReportEntity>)(item => actions =>
                    {
                        actions.OpenComponent<HxButtonGroup>(38);
                        actions.AddComponentParameter(39, "CssClass", "float-right");
                        actions.AddAttribute(40, "ChildContent", (RenderFragment)(buttons =>
                        {
                            buttons.OpenComponent<HxButton>(41);
                            buttons.AddComponentParameter(42, "Icon", BootstrapIcon.EyeFill);
                            buttons.AddComponentParameter(43, "CssClass", "btn-primary btn-sm");
                            buttons.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => PageRoutes.Admin_AfterActionReport_View(NavigationManager, item.Id, false, false))));
                            buttons.AddComponentParameter(45, "Tooltip", "View");
                            buttons.CloseComponent();
                        }));
                        actions.CloseComponent();
                    }));
                    columns.CloseComponent();
                }));
                // Grid is declared in FilteredPageBase<T> as HxGrid<T>; this assignment compiles
                // only because AutoRefreshingHxGrid is assignable to that type.
                content.AddComponentReferenceCapture(46, value => Grid = (AutoRefreshingHxGrid<AfterActionReportEntity>)value);
                content.CloseComponent();
                content.CloseElement();
                if (items != null)
                {
                    content.OpenComponent<Pager>(47);
                    content.AddComponentParameter(48, "Result", items);
                    // Setting CurrentPage starts loadData through the base setter. Task.FromResult
                    // only adapts the assignment to the Func<int, Task> shape, so the fetch itself
                    // is not awaited here.
                    content.AddComponentParameter(49, "PageChanged", EventCallback.Factory.Create<int>(this, new Func<int, Task>(i => Task.FromResult(CurrentPage = i))));
                    content.AddComponentParameter(50, "NumberToShow", 5);
                    content.CloseComponent();
                }
            }));
            builder.AddComponentReferenceCapture(51, value => Card = (Card)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // loadState must run first. It fills page, filter and size from local storage without
            // triggering a fetch, so the first loadData uses the restored values. On a first visit
            // nothing is stored, and the fields keep 0, 0 and null.
            await loadState();
            await loadData();
        }
        public override async Task loadData()
        {
            // Saving before the fetch means the stored settings match this request even if the API
            // call then fails.
            await setState();
            
            items = await Api.AfterActionReport.GetPaged(CurrentPage, FilterText, PageSize);

            // Redraws the page so the grid's provider rereads items and the pager appears once
            // items is non-null.
            StateHasChanged();
        }
    }
}
