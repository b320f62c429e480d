/*
 * Loads the candidate application questions into one page-held item when the page initializes, and
 * sends that same item back when the form reports a valid submit. A failed submit shows a danger
 * alert and leaves the user on the page with their entries. A successful submit shows a success
 * alert and then calls PageRoutes.Home.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;
using FENRADEX.MainWebsite.Web.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace FENRADEX.MainWebsite.Web.Client.Pages;

[Route("/Apply")]
public partial class Apply : EditablePageBase<ExamAttemptInput>
{
    private ExamAttemptInput item = default!;

    protected override async Task OnInitializedAsync()
    {
        await loadItem();
    }

    protected override async Task loadItem()
    {
        IsLoading = true;

        // Re-renders so the loading state is visible before the awaited API call returns.
        StateHasChanged();

        item = await Api.Candidate.GetApplicationQuestions();

        IsLoading = false;

        StateHasChanged();
    }

    private async Task HandleValidSubmit()
    {
        try
        {
	       await Api.Candidate.SubmitApplication(item);
        }
        catch (Exception)
        {
	       ShowAlert(AlertDanger, "Error", "There appears to be an error with your application, please check all fields have been filled in and try again", true, 15);
            // Returning here skips the success alert and the navigation.
            return;
        }

        ShowAlert(AlertSuccess, "Submitted!", "Your application was submitted, one of our recruitment team will get back to you as soon as possible", false, 5);
        PageRoutes.Home(NavigationManager);
    }
}
