/*
 * Page for the Herald role that fetches the exams the user can take and the user's earlier
 * attempts, after the base class's state has been loaded and set.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using Humanizer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Exam
{
	[Authorize(Roles = "Herald")]
	[Route("/Exam")]
	public partial class Index : FilteredPageBase<Rhodius.Domain.Exam>
	{
		Card? Card { get; set; }
		private List<Rhodius.Domain.Exam>? items;
		private List<ExamAttemptLimited>? previousAttempts;

		protected override async Task OnInitializedAsync()
		{
			await loadState();
			await loadData();
		}

		public override async Task loadData()
		{
			await setState();
			items = await Api.Exam.GetEligibleExams(default);

			// Runs only after the exam list has come back, and both lists stay null until their
			// call returns.
			previousAttempts = await Api.Exam.GetExamAttempts(default);

			StateHasChanged();
		}
	}
}
