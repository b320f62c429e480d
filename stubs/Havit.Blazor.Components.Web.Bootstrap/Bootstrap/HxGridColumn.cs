// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// A column of the enclosing <see cref="HxGrid{TItem}"/>. It registers with the grid and renders
/// nothing where it is declared; the grid renders its header and cells.
/// </summary>
public class HxGridColumn<TItem> : ComponentBase, IDisposable
{
    [CascadingParameter] private HxGrid<TItem> Grid { get; set; } = default!;

    [Parameter] public string? HeaderText { get; set; }
    [Parameter] public RenderFragment<GridHeaderCellContext>? HeaderTemplate { get; set; }

    [Parameter] public RenderFragment<TItem>? ItemTemplate { get; set; }
    [Parameter] public Func<TItem, string?>? ItemTextSelector { get; set; }
    [Parameter] public string? ItemCssClass { get; set; }

    protected override void OnInitialized()
    {
        Grid.AddColumn(this);
    }

    internal RenderFragment RenderHeader(GridHeaderCellContext context)
    {
        return HeaderTemplate is not null ? HeaderTemplate(context) : builder => builder.AddContent(0, HeaderText);
    }

    internal RenderFragment RenderCell(TItem item)
    {
        if (ItemTemplate is not null)
        {
            return ItemTemplate(item);
        }
        return builder => builder.AddContent(0, ItemTextSelector?.Invoke(item));
    }

    public void Dispose()
    {
        Grid.RemoveColumn(this);
    }
}
