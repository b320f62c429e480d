// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// A Bootstrap table whose rows come from <see cref="DataProvider"/> and whose columns are the
/// <see cref="HxGridColumn{TItem}"/> components in <see cref="Columns"/>.
/// The data provider is called on first render and on every <see cref="RefreshDataAsync"/>.
/// </summary>
[CascadingTypeParameter(nameof(TItem))]
public class HxGrid<TItem> : ComponentBase
{
    private readonly List<HxGridColumn<TItem>> columns = new();
    private GridDataProviderResult<TItem>? result;
    private int pageIndex;
    private bool rendered;

    [Parameter] public GridDataProviderDelegate<TItem>? DataProvider { get; set; }
    [Parameter] public RenderFragment? Columns { get; set; }
    [Parameter] public bool? Hover { get; set; }
    [Parameter] public bool? Striped { get; set; }
    /// <summary>Items per page; null shows all items the data provider gives.</summary>
    [Parameter] public int? PageSize { get; set; }
    [Parameter] public string? ItemRowCssClass { get; set; }
    [Parameter] public Func<TItem, string>? ItemRowCssClassSelector { get; set; }

    internal void AddColumn(HxGridColumn<TItem> column) => columns.Add(column);

    internal void RemoveColumn(HxGridColumn<TItem> column) => columns.Remove(column);

    /// <summary>Calls the data provider again and shows its result. Before the first render it does nothing, as the first render loads the data.</summary>
    public async Task RefreshDataAsync()
    {
        if (!rendered)
        {
            return;
        }
        await LoadDataAsync();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            rendered = true;
            await LoadDataAsync();
        }
    }

    private async Task LoadDataAsync()
    {
        if (DataProvider is null)
        {
            return;
        }
        var request = new GridDataProviderRequest<TItem>
        {
            StartIndex = PageSize is null ? 0 : pageIndex * PageSize.Value,
            Count = PageSize
        };
        result = await DataProvider(request);
        await InvokeAsync(StateHasChanged);
    }

    private async Task GoToPageAsync(int page)
    {
        pageIndex = page;
        await LoadDataAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The columns are rendered (and so registered and given their parameters) before the
        // table, which is a child component and so renders after them.
        builder.OpenComponent<CascadingValue<HxGrid<TItem>>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", Columns);
        builder.CloseComponent();

        builder.OpenComponent<RenderAfter>(6);
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)BuildTable);
        builder.CloseComponent();
    }

    private void BuildTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "table");
        builder.AddAttribute(1, "class", Css.Join("table", Hover == true ? "table-hover" : null, Striped == true ? "table-striped" : null));

        builder.OpenElement(2, "thead");
        builder.OpenElement(3, "tr");
        var headerContext = new GridHeaderCellContext();
        foreach (var column in columns)
        {
            builder.OpenElement(4, "th");
            builder.AddContent(5, column.RenderHeader(headerContext));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(6, "tbody");
        foreach (var item in result?.Data ?? [])
        {
            builder.OpenElement(7, "tr");
            builder.AddAttribute(8, "class", Css.Join(ItemRowCssClass, ItemRowCssClassSelector?.Invoke(item)));
            foreach (var column in columns)
            {
                builder.OpenElement(9, "td");
                builder.AddAttribute(10, "class", column.ItemCssClass);
                builder.AddContent(11, column.RenderCell(item));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        var pageCount = PageSize > 0 && result?.TotalCount is int total ? (total + PageSize.Value - 1) / PageSize.Value : 0;
        if (pageCount > 1)
        {
            builder.OpenElement(12, "nav");
            builder.OpenElement(13, "ul");
            builder.AddAttribute(14, "class", "pagination");
            for (var page = 0; page < pageCount; page++)
            {
                var target = page;
                builder.OpenElement(15, "li");
                builder.AddAttribute(16, "class", Css.Join("page-item", page == pageIndex ? "active" : null));
                builder.OpenElement(17, "button");
                builder.AddAttribute(18, "type", "button");
                builder.AddAttribute(19, "class", "page-link");
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create(this, () => GoToPageAsync(target)));
                builder.AddContent(21, page + 1);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

/// <summary>Renders its content in its own render, i.e. after the content rendered before it.</summary>
internal sealed class RenderAfter : ComponentBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}
