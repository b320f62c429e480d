/*
 * Radzen data grid that calls Reload on every parameter update, then lets the base grid handle
 * parameters as usual.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Radzen.Blazor;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    public class AutoRefreshingRadzenDataGrid<T> : RadzenDataGrid<T>
    {
        protected override async Task OnParametersSetAsync()
        {
            await Reload();
            await base.OnParametersSetAsync();
        }
    }
}
