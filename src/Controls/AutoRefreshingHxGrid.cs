/*
 * Grid that reloads its data each time the component receives parameters, before the base HxGrid
 * processes them.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    [CascadingTypeParameter(nameof(TItem))]
    public class AutoRefreshingHxGrid<TItem> : HxGrid<TItem>
    {
        protected async override Task OnParametersSetAsync()
        {
            await RefreshDataAsync();
            await base.OnParametersSetAsync();
        }
    }
}
