/*
 * Shows an admin page that lists ranks in a paged, searchable grid with view, edit and delete
 * buttons on each row. The render tree is built by hand: a Card holds a toolbar and a body, and
 * the body holds an HxGrid plus a Pager. The grid does not fetch anything itself; its data
 * provider wraps the page already stored in items. loadData fills items from the API using
 * CurrentPage, FilterText and PageSize, asks the grid to refresh, then re-renders. Initialization
 * awaits loadState before the first loadData, and a confirmed delete calls the API and then
 * reloads.
 */
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Ranks;

/// <summary>
/// Only users in the Recruitment role can reach this page at /Admin/Rank.
/// </summary>
[Authorize(Roles = "Recruitment")]
[Route(@"/Admin/Rank")]
public class Index : FilteredPageBase<Rank>
{
    #region Fields

    /// <summary>
    /// Set by the reference capture when the card renders, so it is null before the first render.
    /// </summary>
    private Card Card { get; set; }
    /// <summary>
    /// The current page of ranks returned by the API; it stays null until the first loadData
    /// finishes, which keeps the card body hidden.
    /// </summary>
    private PagedResponse<Rank> items;

    #endregion

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Card>(0);
        builder.AddComponentParameter(1, "Title", "Ranks");
        builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => items != null));
        builder.AddAttribute(3, "RightContent", (RenderFragment)renderToolbar);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)renderBody);
        builder.AddComponentReferenceCapture(5, value => Card = (Card)value);
        builder.CloseComponent();
    }

    private void renderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "input-group input-group-sm");

        builder.OpenComponent<DebounceTextBox>(2);
        // The callback only assigns FilterText; nothing in this method fetches data when the text
        // changes.
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(s => FilterText = s)));
        builder.AddComponentParameter(4, "Value", FilterText);
        builder.AddComponentParameter(5, "class", "form-control ");
        builder.AddComponentParameter(6, "placeholder", "Search");
        builder.AddComponentParameter(7, "aria-controls", "order-listing");
        builder.CloseComponent();

        builder.OpenElement(8, "button");
        builder.AddAttribute(9, "type", "button");
        builder.AddAttribute(10, "class", "input-group-text btn btn-primary btn-sm");
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => PageRoutes.Admin_Rank_Add(NavigationManager, false, false))));
        builder.AddAttribute(12, "title", "Add New");
        builder.AddMarkupContent(13, "<i class=\"fa fa-plus\"></i>");
        builder.CloseElement();

        builder.OpenElement(14, "button");
        builder.AddAttribute(15, "type", "button");
        builder.AddAttribute(16, "class", "btn btn-outline-secondary btn-sm");
        // The refresh button re-runs loadData with the current page and filter text.
        builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(loadData)));
        builder.AddAttribute(18, "title", "Refresh Data");
        builder.AddMarkupContent(19, "<i class=\"fa fa-refresh\"></i>");
        builder.CloseElement();

        builder.CloseElement();
    }

    private void renderBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.OpenComponent<HxGrid<Rank>>(1);
        builder.AddComponentParameter(2, "Hover", (bool?)true);
        // The grid's request argument is ignored, so the grid shows exactly the page stored in
        // items and its own requests never reach the API.
        builder.AddComponentParameter(3, "DataProvider", new GridDataProviderDelegate<Rank>(_ => Task.FromResult(this.GetGridDataProvider<Rank>(items))));
        builder.AddAttribute(4, "Columns", (RenderFragment)renderColumns);
        // Keeps the grid reference so loadData can make it re-read items after a fetch.
        builder.AddComponentReferenceCapture(5, value => Grid = (HxGrid<Rank>)value);
        builder.CloseComponent();
        builder.CloseElement();

        // The Pager is built from the result, so it is left out until a page exists.
        if (items != null)
        {
            builder.OpenComponent<Pager>(6);
            builder.AddComponentParameter(7, "Result", items);
            // Changing page only assigns CurrentPage and returns a completed task; no fetch
            // happens here.
            builder.AddComponentParameter(8, "PageChanged", EventCallback.Factory.Create<int>(this, new Func<int, Task>(i => Task.FromResult(CurrentPage = i))));
            builder.AddComponentParameter(9, "NumberToShow", 5);
            builder.CloseComponent();
        }
    }

    private void renderColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxGridColumn<Rank>>(0);
        builder.AddComponentParameter(1, "HeaderText", "Rank Order");
        builder.AddComponentParameter(2, "ItemTextSelector", new Func<Rank, string>(e => e.RankOrder.ToString()));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<Rank>>(3);
        builder.AddComponentParameter(4, "HeaderText", "Name");
        builder.AddComponentParameter(5, "ItemTextSelector", new Func<Rank, string>(e => e.Name));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<Rank>>(6);
        builder.AddComponentParameter(7, "HeaderText", "Prefix");
        builder.AddComponentParameter(8, "ItemTextSelector", new Func<Rank, string>(e => e.Prefix));
        builder.CloseComponent();

        builder.OpenComponent<HxGridColumn<Rank>>(9);
        // The fourth column has no header text, and its template builds the action buttons for
        // that row's item.
        builder.AddComponentParameter(10, "ItemTemplate", new RenderFragment<Rank>(item => actions => renderActions(actions, item)));
        builder.CloseComponent();
    }

    private void renderActions(RenderTreeBuilder builder, Rank item)
    {
        builder.OpenComponent<HxButtonGroup>(0);
        builder.AddComponentParameter(1, "CssClass", "float-right");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(buttons =>
        {
            buttons.OpenComponent<HxButton>(3);
            buttons.AddComponentParameter(4, "Icon", BootstrapIcon.EyeFill);
            buttons.AddComponentParameter(5, "CssClass", "btn-primary");
            buttons.AddComponentParameter(6, "Size", (ButtonSize?)ButtonSize.Small);
            // Each button's lambda captures its own row's item, so the route gets that rank's Id.
            buttons.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => PageRoutes.Admin_Rank_View(NavigationManager, item.Id, false, false))));
            buttons.AddComponentParameter(8, "Tooltip", "View");
            buttons.CloseComponent();

            buttons.OpenComponent<HxButton>(9);
            buttons.AddComponentParameter(10, "Icon", BootstrapIcon.Pencil);
            buttons.AddComponentParameter(11, "CssClass", "btn-warning");
            buttons.AddComponentParameter(12, "Size", (ButtonSize?)ButtonSize.Small);
            buttons.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => PageRoutes.Admin_Rank_Edit(NavigationManager, item.Id, false, false))));
            buttons.AddComponentParameter(14, "Tooltip", "Edit");
            buttons.CloseComponent();

            buttons.OpenComponent<HxButton>(15);
            buttons.AddComponentParameter(16, "Icon", BootstrapIcon.Trash3);
            buttons.AddComponentParameter(17, "CssClass", "btn-danger");
            buttons.AddComponentParameter(18, "Size", (ButtonSize?)ButtonSize.Small);
            // Delete goes through handleDelete, which asks for confirmation before calling the
            // API.
            buttons.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<MouseEventArgs, Task>(_ => handleDelete(item))));
            buttons.AddComponentParameter(20, "Tooltip", "Delete");
            buttons.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // loadState is awaited first, so the first fetch runs with whatever state it sets.
        await loadState();
        await loadData();
    }

    public override async Task loadData()
    {
        // setState is awaited before the API call.
        await setState();
        // For example, with CurrentPage 2 and FilterText "Sgt", this requests the second page of
        // ranks matching that text.
        items = await Api.Rank.GetPaged(CurrentPage, FilterText, PageSize);
        // Grid is null until the grid has rendered, so the refresh is skipped then; on its first
        // render the grid reads items through its data provider.
        if (Grid != null)
            await Grid.RefreshDataAsync();
        // Re-renders so the card body and the pager reflect the new items.
        StateHasChanged();
    }

    private async Task handleDelete(Rank context)
    {
        // If the user declines, nothing is deleted and the list stays as it is.
        if (await Ext.ConfirmAsync(MessageBox, "Confirm", $"Are you sure you want to delete {context.Name}?"))
        {
            await Api.Rank.Delete(context.Id);
            ShowAlert(AlertSuccess, "Item Removed");
            // Reloading after the delete removes the row from the grid and updates the pager from
            // the fresh result.
            await loadData();
        }

    }
}
