/*
 * Admin page, limited to the Recruitment role, that shows or edits one promotion packet picked by
 * the Id route value. On start it sets its view state through the base class, loadItem fetches the
 * packet through the API, and a valid submit saves it, shows a success alert and navigates through
 * PageRoutes.Admin_PromotionPacket.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.WebUtilities;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Promotion;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/PromotionPacket/Edit/{Id}")]
[Route("/Admin/PromotionPacket/View/{Id}")]
public partial class Form : EditablePageBase<PromotionPacket>
{
    protected override async Task OnInitializedAsync()
    {
        await DefaultUrlViewState();
    }

    private string getCardTitle()
    {
        // Both states give the same title; a missing user or display name leaves just "Promotion
        // packet for ".
        return State switch
        {
            ViewState.View => $"Promotion packet for " + model?.User?.Item?.DisplayName,
            ViewState.Edit => $"Promotion packet for " + model?.User?.Item?.DisplayName
        };
    }

    protected override async Task loadItem()
    {
        IsLoading = true;
        model = await Api.PromotionPacket.Get(Id);
        IsLoading = false;
        // Forces a re-render so the loaded model and the cleared loading flag appear.
        StateHasChanged();
    }

    private async Task HandleValidSubmit()
    {
        await Api.PromotionPacket.Save(model);
        // Runs only after the save call returns without throwing, so the alert follows a completed
        // save.
        ShowAlert(AlertSuccess, "Item Saved", "Saved", true, 5);
        PageRoutes.Admin_PromotionPacket(NavigationManager);
    }
}
