// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): one page of a list, as the API returns it.
namespace GoLive.Blazor.Controls;

public class PagedResponse
{
    public int Page { get; set; }
    public int PageSize { get; set; }
    public int PageCount { get; set; }
    public int Total { get; set; }
}

public class PagedResponse<T> : PagedResponse
{
    public List<T> Data { get; set; } = new();
}
