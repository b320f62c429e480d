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
    /// <summary>Same as <see cref="HeaderTemplate"/>.</summary>
    [Parameter] public RenderFragment<GridHeaderCellContext>? HeaderCellContent { get; set; }

    [Parameter] public RenderFragment<TItem>? ItemTemplate { get; set; }
    /// <summary>Same as <see cref="ItemTemplate"/>, for a template given as the column's content.</summary>
    [Parameter] public RenderFragment<TItem>? ChildContent { get; set; }
    [Parameter] public Func<TItem, string?>? ItemTextSelector { get; set; }
    /// <summary>Same as <see cref="ItemTextSelector"/>.</summary>
    [Parameter] public Func<TItem, string?>? ItemProperty { get; set; }
    /// <summary>Same as <see cref="ItemTextSelector"/>.</summary>
    [Parameter] public Func<TItem, string?>? ItemValueSelector { get; set; }
    /// <summary>Same as <see cref="ItemTextSelector"/>.</summary>
    [Parameter] public Func<TItem, string?>? ItemValueExpression { get; set; }
    [Parameter] public string? ItemCssClass { get; set; }
    /// <summary>Not used.</summary>
    [Parameter] public string? ColumnId { get; set; }

    protected override void OnInitialized()
    {
        Grid.AddColumn(this);
    }

    internal RenderFragment RenderHeader(GridHeaderCellContext context)
    {
        var template = HeaderTemplate ?? HeaderCellContent;
        return template is not null ? template(context) : builder => builder.AddContent(0, HeaderText);
    }

    internal RenderFragment RenderCell(TItem item)
    {
        var template = ItemTemplate ?? ChildContent;
        if (template is not null)
        {
            return template(item);
        }
        var selector = ItemTextSelector ?? ItemProperty ?? ItemValueSelector ?? ItemValueExpression;
        return builder => builder.AddContent(0, selector?.Invoke(item));
    }

    public void Dispose()
    {
        Grid.RemoveColumn(this);
    }
}
