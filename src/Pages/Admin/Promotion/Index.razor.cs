/*
 * Shows promotion packets one page at a time, filtered by text, to users in the Recruitment role.
 * On first load it awaits loadState and then loadData. loadData calls setState, fetches the page
 * for the current page number, filter text and page size, and re-renders.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;

using GoLive.Blazor.Controls;

using Havit.Blazor.Components.Web.Bootstrap;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Promotion
{
    /// <summary>
    /// this page is for the Recruitment team to view promotion packets
    /// </summary>

    [Authorize(Roles = "Recruitment")]
    public partial class Index : FilteredPageBase<Rhodius.Domain.PromotionPacket>
    {
        /// <summary>
        /// Stays null until the first fetch finishes.
        /// </summary>
        PagedResponse<Rhodius.Domain.PromotionPacket> items;


        private Card Card { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // Awaited first, so loadData does not start until loadState finishes.
            await loadState();
            await loadData();
        }

        public override async Task loadData()
        {
            await setState();
            this.items = await Api.PromotionPacket
              .GetPaged(CurrentPage, FilterText, PageSize);
            // Asks for a re-render so the new page shows when loadData is called outside a
            // lifecycle method.
            StateHasChanged();
        }
    }
}
