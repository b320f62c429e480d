// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
namespace Havit.Blazor.Components.Web.Bootstrap;

public delegate Task<GridDataProviderResult<TItem>> GridDataProviderDelegate<TItem>(GridDataProviderRequest<TItem> request);

/// <summary>What the grid asks its data provider for.</summary>
public class GridDataProviderRequest<TItem>
{
    /// <summary>Index of the first item wanted.</summary>
    public int StartIndex { get; init; }

    /// <summary>Number of items wanted; null for all of them.</summary>
    public int? Count { get; init; }

    /// <summary>Applies the request to in-memory data: skips <see cref="StartIndex"/> items and takes <see cref="Count"/>.</summary>
    public GridDataProviderResult<TItem> ApplyTo(IEnumerable<TItem>? data)
    {
        if (data is null)
        {
            return new GridDataProviderResult<TItem> { Data = null, TotalCount = null };
        }

        var page = data.Skip(StartIndex);
        if (Count > 0)
        {
            page = page.Take(Count.Value);
        }
        return new GridDataProviderResult<TItem> { Data = page.ToList(), TotalCount = data.Count() };
    }
}

/// <summary>What a data provider gives the grid; empty means no data.</summary>
public class GridDataProviderResult<TItem>
{
    public IEnumerable<TItem>? Data { get; set; }
    public int? TotalCount { get; set; }
}

/// <summary>The context of a header cell template.</summary>
public class GridHeaderCellContext
{
}
