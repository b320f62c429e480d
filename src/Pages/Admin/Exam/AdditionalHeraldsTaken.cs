/*
 * Shows, as a tab, the display names of users who passed the exam in ExamToView. During
 * initialization it installs a visibility callback on the cascading TabsPage parent. When the tab
 * is shown and an exam is set, the callback fetches the passed list from the API into
 * HeraldsPassed and re-renders. The grid's data provider reads that in-memory list on each
 * request.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using GoLive.Saturn.Data.Abstractions;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using FENRADEX.MainWebsite.Web.Client.Controls;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq.Expressions;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Exam;
public class AdditionalHeraldsTaken : PageBase {
    [CascadingParameter] protected TabsPage Parent { get; set; }
    [Parameter] public FENRADEX.Rhodius.Domain.Exam ExamToView { get; set; }

    List<DiscordUser_PublicView> HeraldsPassed { get; set; }

    protected override async Task OnInitializedAsync() {
        // This assignment replaces any callback the parent already held. HeraldsPassed stays null
        // until the tab is first shown.
        Parent.VisibilityToggle = EventCallback.Factory.Create<bool>(this, async (b) => {
            // A hide event (b false) does nothing, so the last fetched list is kept. Each show
            // triggers a new fetch.
            if(ExamToView is not null && b) {
                HeraldsPassed = await Api.Exam.GetPassedHeraldsForExam(ExamToView.Id);
                StateHasChanged();
            }
        });
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<AutoRefreshingHxGrid<DiscordUser_PublicView>>(0);
        builder.AddComponentParameter(1, "Hover", true);
        // The lambda reads HeraldsPassed when the grid asks for data, not when the tree is built,
        // so it sees the list assigned by the latest fetch.
        builder.AddComponentParameter(2, "DataProvider", new GridDataProviderDelegate<DiscordUser_PublicView>((r) => FENRADEX.MainWebsite.Web.Client.Services.Grid.GetGridDataProvider2(HeraldsPassed, r)));

        builder.AddAttribute(3, "Columns", (RenderFragment)(builder => {
            builder.OpenComponent<HxGridColumn<DiscordUser_PublicView>>(4);
            builder.AddComponentParameter(5, "HeaderText", "Herald");
            builder.AddComponentParameter(6, "ItemTextSelector", new Func<DiscordUser_PublicView, string>(e => e.DisplayName));
            builder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
