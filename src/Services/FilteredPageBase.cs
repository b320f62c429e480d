/*
 * Base for paged list pages. Setting CurrentPage, PageSize or FilterText calls the derived
 * loadData, and the three values are saved to and restored from browser local storage. They are
 * keyed by the page type's full name, so each page class keeps its own settings.
 * FilteredPageBase<T> adds a grid reference.
 */
using System.Threading.Tasks;

using Havit.Blazor.Components.Web.Bootstrap;

using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Services
{

public abstract class FilteredPageBase<T> : FilteredPageBase where T : new()
{
    protected HxGrid<T> Grid { get; set; }
}
/// <summary>
/// Filtered page saves pager settings in browser local storage
/// </summary>
public abstract  class FilteredPageBase : PageBase
{

    private int currentPage;
    private int pageSize;
    private string filterText;

    /// <summary>
    /// While true, the setters store the value without calling loadData.
    /// </summary>
    private bool suppressLoadData;

    public struct FilteredPageSettings
{
    public string Text { get; set; }
    public int CurrentPage { get; set; }
    public int PageSize { get; set; }
}
    /// <summary>
    /// Fires LoadData whenever CurrentPage is changed
    /// </summary>
    public abstract Task loadData();

    public int CurrentPage
    {
        get => currentPage;
        set
        {
            currentPage = value;
            // loadData is started but not awaited, so the setter returns before the fetch
            // completes.
            if (!suppressLoadData)
                loadData();
        }
    }


    public int PageSize
    {
        get => pageSize;
        set
        {
            pageSize = value;
            if (!suppressLoadData)
                loadData();
        }
    }

    public string FilterText
    {
        get => filterText;
        set
        {
            filterText = value;
            // The page is reset through the field, not the property, so a new filter starts at
            // page 1 with one loadData call instead of two.
            currentPage = 1;
            if (!suppressLoadData)
                loadData();
        }
    }


    protected async Task loadState()
    {
        // Using the full type name as the key gives each page class its own stored page, size and
        // filter.
        string key = this.GetType().FullName;
        if (await LocalStorage.ContainKeyAsync(key))
        {
            FilteredPageSettings settings = await LocalStorage.GetItemAsync<FilteredPageSettings>(key);
            suppressLoadData = true;
            // The fields are assigned directly, so no setter runs and no load starts during the
            // restore.
            currentPage = settings.CurrentPage;
            filterText = settings.Text;
            pageSize = settings.PageSize;
            suppressLoadData = false;
        }
    }

    protected async Task setState()
    {
        FilteredPageSettings settings = new FilteredPageSettings()
        {
            CurrentPage = currentPage,
            PageSize = pageSize,
            Text = filterText
        };
        await LocalStorage.SetItemAsync(this.GetType().FullName, settings);
    }
}
}
