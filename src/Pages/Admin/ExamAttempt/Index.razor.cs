/*
 * Paged admin list of exam attempts for the Recruitment role. On first load it awaits loadState,
 * then loadData; loadData awaits setState, then fetches one page of attempts by current page,
 * filter text and page size into items. A per-item handler asks the API to announce an attempt.
 */
using GoLive.Blazor.Controls;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using Humanizer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using FENRADEX.Rhodius.Domain;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.ExamAttempt;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/ExamAttempt")]
public partial class Index {
    #region Properties

    private Card Card { get; set; }

    private PagedResponse<FENRADEX.Rhodius.Domain.ExamAttempt> items;

    #endregion

    #region Methods

    protected override async Task OnInitializedAsync() {
        await loadState();
        await loadData();
    }

    public override async Task loadData() {
        await setState();
        items = await Api.ExamAttempt.GetPaged(CurrentPage, FilterText, PageSize);
        // Requests a rerender so the new items show even when loadData runs outside a lifecycle or
        // event callback.
        StateHasChanged();
    }

    private async Task handleAlert(FENRADEX.Rhodius.Domain.ExamAttempt item) {
        // Only the attempt's Id is sent, and items is not reloaded afterwards.
        await Api.ExamAttempt.Announce(item.Id);
    }

    #endregion
}
