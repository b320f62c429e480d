/*
 * Lists heralds for users in the Recruitment role, one API page at a time. It has a search box, a
 * refresh button, view and edit actions per row, and a pager. On initialization the page runs
 * loadState and then loadData. Each loadData fetches a page using CurrentPage, FilterText and
 * PageSize and stores it in items. The grid, the Card body and the pager all read items, so
 * nothing but the header shows until the first fetch completes.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using GoLive.Saturn.Data.Abstractions;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Herald;
[Route("/Admin/Herald"), Authorize(Roles = "Recruitment")]
public class Index : FilteredPageBase<DiscordUser> {
    /// <summary>
    /// Filled by the reference capture at the end of BuildRenderTree, so it is null until after the
    /// first render.
    /// </summary>
    Card Card { get; set; }
    /// <summary>
    /// This is the last fetched page. It is null before the first load, which hides the Card body
    /// and the pager.
    /// </summary>
    PagedResponse<DiscordUser> items;

    protected override async Task OnInitializedAsync() {
        // loadState runs before the first fetch, so that fetch uses whatever CurrentPage,
        // FilterText and PageSize it leaves behind.
        await loadState();
        await loadData();
    }

    public override async Task loadData() {
        await setState();
        items = await Api.Herald.GetPaged(CurrentPage, FilterText, PageSize);
        // Re-renders after items is assigned, so the body visibility check and the pager condition
        // are evaluated again against the new page.
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<Card>(0);
        builder.AddComponentParameter(1, nameof(Card.Title), "Heralds");
        // This is passed as a delegate rather than a bool so the Card evaluates it each time it
        // renders.
        builder.AddComponentParameter(2, nameof(Card.BodyVisibilityCondition), new Func<bool>(() => items != null));
        builder.AddAttribute(3, nameof(Card.RightContent), (RenderFragment)((builder) => {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "input-group input-group-sm");
            builder.OpenComponent(6, typeof(DebounceTextBox));
            // The handler only stores the new text in FilterText. No fetch is started here.
            builder.AddComponentParameter(7, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, ((Action<string>)((s) => {
                this.FilterText = s;
            }))));
            // Passing FilterText back as Value keeps the box showing the current filter across
            // re-renders.
            builder.AddComponentParameter(8, "Value", FilterText);
            builder.AddComponentParameter(9, "class", "form-control form-control-sm pull-right");
            builder.AddComponentParameter(10, "placeholder", "Search");
            builder.AddComponentParameter(11, "aria-controls", "order-listing");
            builder.CloseComponent();
            builder.AddMarkupContent(12, "\r\n            ");
            builder.OpenElement(13, "button");
            builder.AddAttribute(14, "type", "button");
            builder.AddAttribute(15, "class", "btn btn-secondary btn-sm");
            // Reloads the current page with the current filter, using the same path as
            // initialization.
            builder.AddAttribute(16, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, async () => await loadData()));
            builder.AddAttribute(17, "title", "Refresh Data");
            builder.AddMarkupContent(18, "<i class=\"fa fa-refresh\"></i>");
            builder.CloseElement();
            builder.CloseElement();
        }));
        builder.AddAttribute(19, nameof(Card.ChildContent), (RenderFragment)((builder) => {
            builder.OpenElement(20, "div");
            builder.OpenComponent(21, typeof(AutoRefreshingHxGrid<DiscordUser>));
            builder.AddComponentParameter(22, "Hover", true);
            // The grid's request argument is ignored. The provider always returns the page already
            // held in items, so paging is driven by the Pager below rather than by the grid.
            builder.AddComponentParameter(23, "DataProvider", new GridDataProviderDelegate<DiscordUser>((_) => Task.FromResult(this.GetGridDataProvider(items))));

           builder.AddAttribute(24, "Columns", (RenderFragment)((builder) => {
                builder.OpenComponent<HxGridColumn<DiscordUser>>(25);
                builder.AddComponentParameter(26, "HeaderText", "Nickname");
                builder.AddComponentParameter(27, "ItemTextSelector", new Func<DiscordUser, string>(e => e.Nickname));
                builder.CloseComponent();
                builder.AddMarkupContent(28, "\r\n                    ");
                builder.OpenComponent<HxGridColumn<DiscordUser>>(29);
                builder.AddComponentParameter(30, "HeaderText", "DisplayName");
                builder.AddComponentParameter(31, "ItemTextSelector", new Func<DiscordUser, string>(e => e.DisplayName));
                builder.CloseComponent();
                builder.AddMarkupContent(32, "\r\n                    ");
                builder.OpenComponent<HxGridColumn<DiscordUser>>(33);
                builder.AddComponentParameter(34, "HeaderText", "GlobalName");
                builder.AddComponentParameter(35, "ItemTextSelector", new Func<DiscordUser, string>(e => e.GlobalName));
                builder.CloseComponent();
                builder.AddMarkupContent(36, "\r\n                    ");

                builder.OpenComponent<HxGridColumn<DiscordUser>>(37);
                // This column has no header. Its per-row template captures item, so each button
                // acts on that row's Id.
                builder.AddComponentParameter(38, "ItemTemplate", (RenderFragment<DiscordUser>)((item) => (builder) => {
                    builder.OpenComponent(39, typeof(HxButtonGroup));
                    builder.AddComponentParameter(40, "CssClass", "float-right");
                    builder.AddAttribute(41, "ChildContent", (RenderFragment)((builder) => {
                        builder.OpenComponent<HxButton>(42);
                        builder.AddComponentParameter(43, "Icon", Havit.Blazor.Components.Web.Bootstrap.BootstrapIcon.EyeFill);
                        builder.AddComponentParameter(44, "CssClass", "btn-primary");
                        builder.AddComponentParameter(45, "Size", (Havit.Blazor.Components.Web.Bootstrap.ButtonSize?)Havit.Blazor.Components.Web.Bootstrap.ButtonSize.Small);
                        // Navigates to the view route for this row's user. The edit button below
                        // does the same with the edit route.
                        builder.AddComponentParameter(46, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => PageRoutes.Admin_Herald_View(NavigationManager, item.Id)));
                        builder.AddComponentParameter(47, "Tooltip", "View");
                        builder.CloseComponent();
                        builder.AddMarkupContent(48, "\r\n                                ");
                        builder.OpenComponent<HxButton>(49);
                        builder.AddComponentParameter(50, "Icon", Havit.Blazor.Components.Web.Bootstrap.BootstrapIcon.Pencil);
                        builder.AddComponentParameter(51, "CssClass", "btn-warning");
                        builder.AddComponentParameter(52, "Size", (Havit.Blazor.Components.Web.Bootstrap.ButtonSize?)Havit.Blazor.Components.Web.Bootstrap.ButtonSize.Small);
                        builder.AddComponentParameter(53, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, () => PageRoutes.Admin_Herald_Edit(NavigationManager, item.Id)));
                        builder.AddComponentParameter(54, "Tooltip", "Edit");
                        builder.CloseComponent();
                    }));
                    builder.CloseComponent();
                }));
                builder.CloseComponent();
            }));

            // Stores the rendered grid in the inherited Grid property so code outside this render
            // method can reach it.
            builder.AddComponentReferenceCapture(55, (__value) => {
                Grid = (AutoRefreshingHxGrid<DiscordUser>)__value;
            });
            builder.CloseComponent();
            builder.CloseElement();
            // The pager needs a page result to work from, so it appears only after the first load
            // has set items.
            if(items is not null) {
                builder.OpenComponent<Pager>(56);
                builder.AddComponentParameter(57, "Result", items);
                builder.AddComponentParameter(58, "PageChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(
                    this,
                    new Func<int, Task>((i) => Task.FromResult(CurrentPage = i))));
                // Caps the pager at five page links.
                builder.AddComponentParameter(59, "NumberToShow", 5);
                builder.CloseComponent();
            }
        }));
        builder.AddComponentReferenceCapture(60, (__value) => {
            Card = (Card)__value;
        });
        builder.CloseComponent();
    }
}
