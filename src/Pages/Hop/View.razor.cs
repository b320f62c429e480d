/*
 * Page for Herald users that views, edits or adds the Hop named by the route Id, fetching a
 * limited Hop record through the API.
 */
#nullable enable
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Hop;

[Authorize(Roles = "Herald")]
[Route("/Hop/View/{Id}")]
public partial class View : EditablePageBase<HopLimited>
{
  protected override async Task OnInitializedAsync()
  {
    await DefaultUrlViewState();
  }
  
  private string getCardTitle()
  {
    // While model is still null, for example during loading, the title shows empty quotes.
    return State switch
    {
      ViewState.View => $"Viewing Hop \"{model?.Title}\"",
      ViewState.Edit => $"Editing Hop \"{model?.Title}\"",
      ViewState.Add => $"Adding Hop",
    };
  }
  
  protected override async Task loadItem()
  {
    IsLoading = true;
    model = await Api.Hop.GetLimited(Id);
    IsLoading = false;
    // Re-renders the page so it shows the loaded model.
    StateHasChanged();
  }
}
