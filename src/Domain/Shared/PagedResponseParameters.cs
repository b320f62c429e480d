namespace FENRADEX.MainWebsite.Web.Shared;

/// <summary>
/// Page and filter of a picker's list. Changing the page or the filter calls loadData; a new
/// filter starts again from page 1.
/// </summary>
public class PagedResponseParameters
{
    private int currentPage;
    private string? filterText;

    public Action? loadData { get; set; }

    public int CurrentPage
    {
        get => currentPage;
        set
        {
            currentPage = value;
            loadData?.Invoke();
        }
    }

    public string? FilterText
    {
        get => filterText;
        set
        {
            filterText = value;
            currentPage = 1;
            loadData?.Invoke();
        }
    }

    /// <summary>0 leaves the page size to the server.</summary>
    public int PageSize { get; set; }
}
