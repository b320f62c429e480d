/*
 * Loads every after action report and the hop for the route Id, keeps only the point nominations
 * on which all reports agree, and on submit sends those to close out the hop before returning to
 * the hop admin page.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Hop;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/Hop/CompleteAAR/{Id}")]
public partial class CompleteAAR : EditablePageBase<Rhodius.Domain.AfterActionReport>
{
    private FENRADEX.Rhodius.Domain.Hop hop;

    protected override async Task OnInitializedAsync()
    {
        await loadItem();
    }

    protected override bool Disabled => false;

    protected override async Task loadItem()
    {
        IsLoading = true;

        // Nominations below are grouped by nominee and points. With three reports, a nominee given
        // 10 points in all three forms a group of three and is accepted, while 10, 10 and 5 split
        // into groups of two and one and are dropped.
        reports = await Api.AfterActionReport.GetAARsForHop(Id);
        hop = await Api.Hop.Get(Id);

        //accept nominations on which every report agrees
        foreach (var hpn in reports.SelectMany(r => r.Nominations).GroupBy(e => new
                 {
                     e.Nominee.Id,
                     e.Points
                 })
                 .Where(f => f.Count() == reports.Count))
            nomination.Add(reports.SelectMany(e => e.Nominations).FirstOrDefault(r => r.Nominee.Id == hpn.Key.Id));

        IsLoading = false;

    }

    private List<Rhodius.Domain.AfterActionReport> reports = [];

    /// <summary>
    /// Filled by loadItem and sent unchanged by HandleValidSubmit.
    /// </summary>
    private List<HopPointNomination> nomination = [];
    
    private async Task HandleValidSubmit()
    {
        // Confirmation is asked only before close-out has started.
        if (!hop.AARSubmitStarted)
        {
            if (!await MessageBox.ConfirmAsync("Confirm", "Close out Hop and submit points for processing?", false))
                return;
        }
        await Api.AfterActionReport.CloseOutHop(Id, nomination);
        ShowAlert(AlertSuccess, "Item Saved", "After Action Report and points have been submitted.", true);
        PageRoutes.Admin_Hop(NavigationManager);
    }
}
