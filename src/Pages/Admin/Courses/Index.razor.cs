/*
 * Lists courses one page at a time for the Recruitment role. Start-up runs loadState and then
 * loadData. Each loadData first calls setState, then fetches the page for CurrentPage, FilterText
 * and PageSize into items.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using GoLive.Blazor.Controls;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Courses
{
    [Authorize(Roles = "Recruitment")]
    [Route("/Admin/Course")]
    public partial class Index : FilteredPageBase<Rhodius.Domain.Course>
    {
        private PagedResponse<Rhodius.Domain.Course>? items;

        private Controls.Card Card { get; set; }

        protected override async Task OnInitializedAsync()
        {
            await loadState();
            await loadData();
        }

        public override async Task loadData()
        {
            await setState();

            items = await Api.Course.GetPaged(CurrentPage, FilterText, PageSize);
            // During initialization, the grid reference may not be set until the grid renders, so
            // the refresh is skipped in that case.
            if (Grid != null)
            {
                await Grid.RefreshDataAsync();
            }
            StateHasChanged();
        }
    }
}
