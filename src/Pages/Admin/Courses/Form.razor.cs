/*
 * Admin page, limited to the Recruitment role, that views, edits or adds a course, with one route
 * per mode. The base class supplies State, model and loading, and calls loadItem to fetch the
 * course by Id. Segments are added, removed and picked for editing only in memory, and nothing is
 * persisted until a valid submit calls Api.Course.Save.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.Rhodius.Domain;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web;
using Humanizer;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Courses;

[Microsoft.AspNetCore.Authorization.Authorize(Roles = "Recruitment")]
[Route("/Admin/Course/Add")]
[Route("/Admin/Course/Edit/{Id}")]
[Route("/Admin/Course/View/{Id}")]
public partial class Form : EditablePageBase<Rhodius.Domain.Course>
{
    /// <summary>
    /// Modal that HandleShowSidePanel opens to edit segmentToEdit.
    /// </summary>
    Havit.Blazor.Components.Web.Bootstrap.HxModal offCanvas;
    CourseSegment? segmentToEdit { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await DefaultUrlViewState();
    }

    string getCardTitle()
    {
        string title;
        switch (State)
        {
            case ViewState.View:
                title = "Viewing Course \"" + model?.Name + "\"";
                break;
            case ViewState.Edit:
                title = "Editing Course \"" + model?.Name + "\"";
                break;
            case ViewState.Add:
                title = "Adding Course";
                break;
            default:
                // Any ViewState other than the three handled throws instead of producing a title.
                throw new System.Runtime.CompilerServices.SwitchExpressionException(State);
        }

        return title;
    }

    protected override async Task loadItem()
    {
        IsLoading = true;
        model = await Api.Course.Get(Id);
        IsLoading = false;

        StateHasChanged();
    }

    private async Task HandleValidSubmit()
    {
        await Api.Course.Save(model);

        ShowAlert(AlertSuccess, "Item Saved", "Saved");

        // This navigation runs only after Save completes, so an exception from Save skips both the
        // alert and the navigation.
        PageRoutes.Admin_Course(NavigationManager);
    }

    async Task AddNew()
    {
        var newitem = new CourseSegment()
        {
	        Title = "Newly added segment"
        };

        // Requires a loaded model. The segment exists only in memory until the course is saved.
        model.CourseSegments.Add(newitem);

        StateHasChanged();
    }

    async Task handleDelete(Rhodius.Domain.Course course, CourseSegment segment)
    {
        if (await MessageBox.ConfirmAsync("Delete?", "Are you sure you want to remove segment " + segment.Title + "?",
                false, Havit.Blazor.Components.Web.MessageBoxButtons.OkCancel, Havit.Blazor.Components.Web.MessageBoxButtons.Ok))
        {
            // Removal happens only when the user confirms with OK, and it is persisted only on the
            // next save.
            course.CourseSegments.Remove(segment);
            StateHasChanged();
        }
    }
    async Task HandleShowSidePanel(CourseSegment segment)
    {
	    this.segmentToEdit = segment;
        // The segment is set and the UI refreshed before the modal opens, so the modal renders the
        // chosen segment rather than the previous one.
        await UpdateUI();
        await offCanvas.ShowAsync();
    }
}
