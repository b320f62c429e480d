/*
 * Shows the courses the signed-in user may take, limited to the Herald role, and handles enrolling
 * and unenrolling after a confirmation prompt. Initialization runs loadData, which calls the base
 * setState before fetching the eligible-course page and re-rendering.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Course;

[Authorize(Roles = "Herald")]
public partial class Index : FilteredPageBase<Rhodius.Domain.Course>
{

	private CoursePage? items;

	public Index()
	{
	}

	protected override async Task OnInitializedAsync()
	{
		await loadData();
	}

	public override async Task loadData()
	{
		await setState();
		items = await Api.Course.GetEligibleCourses();
		StateHasChanged();
	}
	
	async Task handleEnroll(Rhodius.Domain.Course_Limited course)
	{
		var confirmResult = await MessageBox.ConfirmAsync("Confirm", $"This will enroll you into the course {course.Name}, do you wish to proceed?");
		if (confirmResult == true)
		{
			// Confirming only navigates to the course view page by Id; no enrollment call is made
			// here.
			PageRoutes.Course_View(NavigationManager, course.Id);
		}
	}

	async Task HandleUnenroll(CourseEnrollmentDTO item)
	{
		var confirmResult = await MessageBox.ConfirmAsync("Confirm", $"This will un-enroll you into the course {item.CourseItemName}, do you wish to proceed?");
		if (confirmResult == true)
		{
			await Api.Course.Unenroll(item.Id);
			// Reloading refreshes items so the dropped enrollment leaves the list.
			await this.loadData();
		}
	}
}
