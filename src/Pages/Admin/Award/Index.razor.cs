/*
 * Renders the admin list of awards for users in the Recruitment role. The page has a debounced
 * search box, add and refresh buttons, a grid of the current page and a pager. Data flows one way:
 * loadData asks Api.Award.GetPaged for the page given by CurrentPage, FilterText and PageSize and
 * stores the result in items, which the grid and Pager both read. Initialization awaits loadState
 * before the first loadData. Row buttons go to the view and edit pages, or to handleDelete, which
 * reloads the list after a removal.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Award;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/Award")]
public class Index : FilteredPageBase<Rhodius.Domain.Award>
{
    /// <summary>
    /// Holds the last page fetched by loadData. It stays null until the first fetch finishes, and
    /// both the Card body and the Pager depend on it being non-null.
    /// </summary>
    PagedResponse<Rhodius.Domain.Award> items;
    Card Card { get; set; }

    /// <summary>
    /// The integer in each builder call is a render-tree sequence number. Blazor diffs by these, so
    /// they must stay fixed literals, unique within this method. New calls need fresh numbers
    /// rather than a renumbering of the existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Card>(0);
        builder.AddComponentParameter(1, "Title", "Awards");
        // This is passed as a delegate rather than a bool so the Card evaluates it each time it
        // renders. That keeps the body hidden until items has been loaded.
        builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => items != null));
        builder.AddAttribute(3, "RightContent", (RenderFragment)(builder2 =>
        {
            builder2.OpenElement(4, "div");
            builder2.AddAttribute(5, "class", "input-group input-group-sm");

            builder2.OpenComponent<DebounceTextBox>(6);
            // The handler only assigns FilterText and does not call loadData itself, so the text
            // is used the next time a fetch reads FilterText.
            builder2.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, (string s) => { FilterText = s; }));
            builder2.AddComponentParameter(8, "Value", FilterText);
            builder2.AddComponentParameter(9, "class", "form-control form-control-sm pull-right");
            builder2.AddComponentParameter(10, "placeholder", "Search");
            builder2.AddComponentParameter(11, "aria-controls", "order-listing");
            builder2.CloseComponent();
            builder2.AddMarkupContent(12, "\r\n            ");

            builder2.OpenElement(13, "button");
            builder2.AddAttribute(14, "type", "button");
            builder2.AddAttribute(15, "class", "input-group-text btn btn-primary btn-sm");
            builder2.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { PageRoutes.Admin_Award_Add(NavigationManager, false, false); }));
            builder2.AddAttribute(17, "title", "Add New");
            builder2.AddMarkupContent(18, "<i class=\"fa fa-plus\"></i>");
            builder2.CloseElement();
            builder2.AddMarkupContent(19, "\r\n            ");

            builder2.OpenElement(20, "button");
            builder2.AddAttribute(21, "type", "button");
            builder2.AddAttribute(22, "class", "btn btn-outline-secondary btn-sm");
            // Refetches the current page with the current filter and changes neither of them.
            builder2.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await loadData(); }));
            builder2.AddAttribute(24, "title", "Refresh Data");
            builder2.AddMarkupContent(25, "<i class=\"fa fa-refresh\"></i>");
            builder2.CloseElement();

            builder2.CloseElement();
        }));
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(builder2 =>
        {
            builder2.OpenElement(27, "div");
            builder2.OpenComponent<AutoRefreshingHxGrid<Rhodius.Domain.Award>>(28);
            builder2.AddComponentParameter(29, "Hover", (bool?)true);
            // The grid's request argument is discarded, and the grid is always given what
            // GetGridDataProvider builds from items. Paging and filtering therefore happen through
            // GetPaged and the Pager, not inside the grid.
            builder2.AddComponentParameter(30, "DataProvider", new GridDataProviderDelegate<Rhodius.Domain.Award>(_ => Task.FromResult(this.GetGridDataProvider(items))));
            builder2.AddAttribute(31, "Columns", (RenderFragment)(builder3 =>
            {
                builder3.OpenComponent<HxGridColumn<Rhodius.Domain.Award>>(32);
                builder3.AddComponentParameter(33, "HeaderText", "Name");
                builder3.AddComponentParameter(34, "ItemTextSelector", new Func<Rhodius.Domain.Award, string>(e => e.Name));
                builder3.CloseComponent();
                builder3.AddMarkupContent(35, "\r\n                    ");

                builder3.OpenComponent<HxGridColumn<Rhodius.Domain.Award>>(36);
                builder3.AddComponentParameter(37, "HeaderText", "Points");
                builder3.AddComponentParameter(38, "ItemTextSelector", new Func<Rhodius.Domain.Award, string>(e => e.Points.ToString()));
                builder3.CloseComponent();
                builder3.AddMarkupContent(39, "\r\n                    ");

                builder3.OpenComponent<HxGridColumn<Rhodius.Domain.Award>>(40);
                builder3.AddComponentParameter(41, "HeaderText", "Description");
                builder3.AddComponentParameter(42, "ItemTextSelector", new Func<Rhodius.Domain.Award, string>(e => e.Description));
                builder3.CloseComponent();
                builder3.AddMarkupContent(43, "\r\n                    ");

                builder3.OpenComponent<HxGridColumn<Rhodius.Domain.Award>>(44);
                // This column has no header text and renders the per-row action buttons. Each
                // button's click lambda captures item, the award for that row, so its Id is the
                // one passed to the route or to handleDelete.
                builder3.AddComponentParameter(45, "ItemTemplate", (RenderFragment<Rhodius.Domain.Award>)(item => builder4 =>
                {
                    builder4.OpenComponent<HxButtonGroup>(46);
                    builder4.AddComponentParameter(47, "CssClass", "float-right");
                    builder4.AddAttribute(48, "ChildContent", (RenderFragment)(builder5 =>
                    {
                        builder5.OpenComponent<HxButton>(49);
                        builder5.AddComponentParameter(50, "Icon", BootstrapIcon.EyeFill);
                        builder5.AddComponentParameter(51, "CssClass", "btn-primary btn-sm");
                        builder5.AddComponentParameter(52, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { PageRoutes.Admin_Award_View(NavigationManager, item.Id, false, false); }));
                        builder5.AddComponentParameter(53, "Tooltip", "View");
                        builder5.CloseComponent();
                        builder5.AddMarkupContent(54, "\r\n                                ");

                        builder5.OpenComponent<HxButton>(55);
                        builder5.AddComponentParameter(56, "Icon", BootstrapIcon.Pencil);
                        builder5.AddComponentParameter(57, "CssClass", "btn-warning btn-sm");
                        builder5.AddComponentParameter(58, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { PageRoutes.Admin_Award_Edit(NavigationManager, item.Id, false, false); }));
                        builder5.AddComponentParameter(59, "Tooltip", "Edit");
                        builder5.CloseComponent();
                        builder5.AddMarkupContent(60, "\r\n                                ");

                        builder5.OpenComponent<HxButton>(61);
                        builder5.AddComponentParameter(62, "Icon", BootstrapIcon.Trash3);
                        builder5.AddComponentParameter(63, "CssClass", "btn-danger btn-sm");
                        builder5.AddComponentParameter(64, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs _) => { await handleDelete(item); }));
                        builder5.AddComponentParameter(65, "Tooltip", "Delete");
                        builder5.CloseComponent();
                    }));
                    builder4.CloseComponent();
                }));
                builder3.CloseComponent();
            }));
            // Keeps the rendered grid instance in Grid, replacing any earlier reference whenever
            // the component is re-created.
            builder2.AddComponentReferenceCapture(66, value => Grid = (AutoRefreshingHxGrid<Rhodius.Domain.Award>)value);
            builder2.CloseComponent();
            builder2.CloseElement();

            if (items != null)
            {
                builder2.OpenComponent<Pager>(67);
                builder2.AddComponentParameter(68, "Result", items);
                // Task.FromResult only wraps the assignment so the lambda returns a Task. The
                // handler sets CurrentPage to the chosen page number and does not call loadData;
                // for example, picking page 3 leaves items unchanged until the next fetch.
                builder2.AddComponentParameter(69, "PageChanged", EventCallback.Factory.Create<int>(this, (int i) => Task.FromResult(CurrentPage = i)));
                builder2.AddComponentParameter(70, "NumberToShow", 5);
                builder2.CloseComponent();
            }
        }));
        // Keeps the rendered Card instance in the Card property.
        builder.AddComponentReferenceCapture(71, value => Card = (Card)value);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // loadState is awaited to completion before the first loadData, so whatever it sets is in
        // place before the first request reads CurrentPage, FilterText and PageSize.
        await loadState();
        await loadData();
    }

    public override async Task loadData()
    {
        // setState is awaited before the request, so it completes before the paging and filter
        // values are read for GetPaged.
        await setState();

        items = await Api.Award.GetPaged(CurrentPage,FilterText,PageSize);

        // Requests a re-render so the Card body and Pager, both keyed on items, reflect the new
        // page. The grid's data provider reads items, so it only sees the new page once this field
        // has been replaced.
        StateHasChanged();
    }

    private async Task handleDelete(Rhodius.Domain.Award context)
    {
        // Nothing happens unless the user confirms. If Delete throws, the success alert and the
        // reload are both skipped, so the list keeps showing the award.
        if (await MessageBox.ConfirmAsync("Confirm", $"Are you sure you want to delete {context.Name}?"))
        {
            await Api.Award.Delete(context.Id);
            ShowAlert(AlertSuccess, "Item Removed");
            // Reloads with the same CurrentPage and FilterText, so the removed award disappears
            // from the page being viewed.
            await loadData();
        }
    }
}
