/*
 * Base class for pages that gathers injected services and shared helpers for alerts, navigation,
 * re-rendering, file download and HxGrid data loading. Dispose clears the breadcrumb service, so a
 * page's breadcrumbs are removed when it is disposed. The grid helpers either invoke a
 * caller-supplied loader with the grid's request and report the server's total, or adapt an
 * already loaded PagedResponse.
 */
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Alerting;
using GoLive.Blazor.Controls.Breadcrumb;
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;
using Havit.Blazor.Components.Web.Bootstrap;
using Havit.Blazor.Components.Web;
using System.Linq.Expressions;
using System.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using FENRADEX.MainWebsite.Web.Shared;

namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public abstract class PageBase : ComponentBase, IDisposable
    {
        [Inject]
        public ConsoleLogger Logger { get; set; } = null!;

        [Inject]
        protected IHxMessageBoxService MessageBox { get; set; } = null!;

        [Inject]
        public HttpClient HttpClient { get; set; } = null!;

        [Inject]
        public ApiClient Api { get; set; } = null!;

        [Inject]
        public NavigationManager NavigationManager { get; set; } = null!;

        [Inject]
        public IJSRuntime JSRuntime { get; set; } = null!;

        [Inject]
        public AlertService AlertService { get; set; } = null!;

        [Inject]
        public BreadcrumbService BreadcrumbService { get; set; } = null!;

        [Inject]
        public ILoginService LoginService { get; set; } = null!;

        [Inject]
        public ILocalStorageService LocalStorage { get; set; } = null!;

        /// <summary>
        /// The Alert* properties below supply Bootstrap alert class strings for Level; autoHide and
        /// AutoHideTime are passed straight to AlertService.
        /// </summary>
        public void ShowAlert(string Level, string Title, string? Description = null, bool autoHide = true, int AutoHideTime = 5)
        {
            AlertService.ShowAlert(new AlertMessage()
            {
                Description = Description,
                Level = Level,
                Title = Title
            }, autoHide, AutoHideTime);

        }

        public string AlertSuccess => "alert-success";
        public string AlertInfo => "alert-info";
        public string AlertWarning => "alert-warning";
        public string AlertPrimary => "alert-primary";
        public string AlertSecondary => "alert-secondary";
        public string AlertDanger => "alert-danger";
        public string AlertLight => "alert-light";
        public string AlertDark => "alert-dark";

        public void Dispose()
        {
            Dispose(disposing: true);
        }

        /// <summary>
        /// The null-conditional call keeps disposal from throwing if the service was never
        /// injected.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            BreadcrumbService?.Clear();
        }

        public void Navigate(string Url)
        {
            // No forced page reload, and the history entry is pushed, not replaced.
            NavigationManager.NavigateTo(Url, false, false);
        }

        public Task UpdateUIAsync()
        {
            // InvokeAsync runs the update on the renderer's synchronization context, so this can
            // be called from timers or other threads.
            return InvokeAsync(async () =>
            {
                await UpdateUI();
            });
        }

        public async Task UpdateUI()
        {
            StateHasChanged();
            // Yields briefly after queuing the render so it can happen before the caller
            // continues.
            await Task.Delay(1);
        }

        protected System.Uri GetCurrentPageUri()
        {
            return NavigationManager.ToAbsoluteUri(NavigationManager.Uri);
        }

        /// <summary>
        /// Static, so the lock is shared by every page instance.
        /// </summary>
        public static object CreateDotNetObjectRefSyncObj = new object();
        protected DotNetObjectReference<T> CreateDotNetObjectRef<T>(T value) where T : class
        {
            lock (CreateDotNetObjectRefSyncObj)
            {
                return DotNetObjectReference.Create<T>(value);
            }
        }

        protected async Task DownloadFile(string FileName, string MimeType, byte[] Contents)
        {
            // Use fast method in Wasm mode
            if (OperatingSystem.IsBrowser())
            {
                // In WebAssembly the JSImport binding is called directly; elsewhere the IJSRuntime
                // call below goes through the named global JS function.
                BlazorDownloadFile.DownloadFileFast(FileName, MimeType, Contents);
            }
            else
            {
                await JSRuntime.InvokeVoidAsync("BlazorDownloadFile", FileName, MimeType, Contents);
            }
        }

        public async Task<GridDataProviderResult<T>> GetGridDataProvider<T>(Func<GridDataProviderRequest<T>, Task<PagedResponse<T>>> DataSource, GridDataProviderRequest<T> Request)
        {
            // Reports the server's full Total, unlike the PagedResponse overloads below, which cap
            // TotalCount at 20.
            var data = await DataSource.Invoke(Request);

            return new GridDataProviderResult<T>()
            {
                Data = data.Data,
                TotalCount = data.Total
            };
        }

        public GridDataProviderResult<T> GetGridDataProvider<T>(PagedResponse<T>? Data)
        {
            if (Data is not null)
            {
                // Capped at 20: a Total of 57 becomes 20.
                return new GridDataProviderResult<T>()
                {
                    Data = Data.Data,
                    TotalCount = Math.Min(20, Data.Total)
                };
            }

            // Null data gives an empty result.
            return new GridDataProviderResult<T>();
        }

        public Task<GridDataProviderResult<T>> GetGridDataProvider2<T>(PagedResponse<T>? Data)
        {
            if (Data is not null)
            {
                return Task.FromResult(new GridDataProviderResult<T>()
                {
                    Data = Data.Data,
                    TotalCount = Math.Min(20, Data.Total)
                });
            }

            return Task.FromResult(new GridDataProviderResult<T>());
        }

        public async Task<GridDataProviderResult<T>> GetGridDataProvider<T>(bool visible, Func<GridDataProviderRequest<T>, Task<PagedResponse<T>>> DataSource, GridDataProviderRequest<T> Request)
        {
            // Hidden grids get an empty result without calling the data source.
            if (!visible) { return new GridDataProviderResult<T>(); }

            var data = await DataSource.Invoke(Request);

            return new GridDataProviderResult<T>()
            {
                Data = data.Data,
                TotalCount = data.Total
            };
        }

    }
}
