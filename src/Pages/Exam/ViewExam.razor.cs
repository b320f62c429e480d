/*
 * Shows the outcome of one exam attempt loaded by the route Id. OnInitializedAsync fills attempt
 * from Api.Exam. BuildRenderTree then picks one of three status banners from attempt.Decision:
 * null means under review, true means passed with the score, and false means failed with any
 * remaining attempts. A second card listing the missed questions, with the given and correct
 * answers, is added only for a pass below a full score.
 */
using System.Globalization;
using FENRADEX.Rhodius.Domain;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Exam
{
	[Authorize]
	[Route("/Exam/ViewExam/{Id}")]
	public class ViewExam : PageBase
	{
		[Parameter]
		public string Id { get; set; } = null!;
		/// <summary>
		/// Null until the load succeeds, and it stays null after a failed load; the title and every
		/// section below depend on it.
		/// </summary>
		private ExamAttemptLimited? attempt;
		public string getTitle
		{
			get
			{
				// With attempt null, the concatenation yields only the prefix, because a null
				// string joins as empty.
				return "View Exam Results for " + attempt?.ExamItemName;
			}
		}
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Card>(0);
			builder.AddComponentParameter(1, "Title", getTitle);
			// Passed as a delegate so visibility is checked against the current attempt; the body
			// below dereferences attempt without a null check, and this condition is the only
			// guard shown.
			builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => attempt != null));
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(cardBuilder =>
			{
				if (!attempt!.Decision.HasValue)
				{
					cardBuilder.AddMarkupContent(4, "<div class=\"bg-primary p-5\"><div class=\"container\"><p class=\"headline2\">COURSE STATUS: Under Review</p></div></div>");
				}
				else if (attempt.Decision.Value)
				{
					cardBuilder.OpenElement(5, "div");
					cardBuilder.AddAttribute(6, "class", "bg-success p-5");
					cardBuilder.OpenElement(7, "div");
					cardBuilder.AddAttribute(8, "class", "container");
					cardBuilder.OpenElement(9, "p");
					cardBuilder.AddAttribute(10, "class", "headline2");
					cardBuilder.AddMarkupContent(11, "COURSE STATUS: Passed \r\n");
					if (attempt.CorrectPercentage.HasValue)
					{
						// P2 multiplies by 100 and keeps two decimals, and PercentPositivePattern
						// 1 places the percent sign directly after the number, so 0.875 prints as
						// 87.50%.
						cardBuilder.AddContent(12, attempt.CorrectPercentage.Value.ToString("P2", new NumberFormatInfo { PercentPositivePattern = 1, PercentNegativePattern = 1 }));
					}
					cardBuilder.CloseElement();
					cardBuilder.CloseElement();
					cardBuilder.CloseElement();
				}
				else
				{
					cardBuilder.OpenElement(13, "div");
					cardBuilder.AddAttribute(14, "class", "bg-warning p-5");
					cardBuilder.OpenElement(15, "div");
					cardBuilder.AddAttribute(16, "class", "container");
					cardBuilder.AddMarkupContent(17, "<p class=\"headline2\">COURSE STATUS: Failed</p>");
					// When AttemptsLeft has no value, the failed banner shows no
					// remaining-attempts line.
					if (attempt.AttemptsLeft.HasValue)
					{
						cardBuilder.OpenElement(18, "p");
						cardBuilder.AddContent(19, "Number of attempts remaining: ");
						cardBuilder.AddContent(20, attempt.AttemptsLeft.Value.ToString());
						cardBuilder.CloseElement();
					}
					cardBuilder.CloseElement();
					cardBuilder.CloseElement();
				}
			}));
			builder.CloseComponent();
			// Lifted comparison: a null attempt or a null CorrectPercentage makes the left side
			// false, so attempt.Decision is never read. A passed attempt at 0.9 shows the card; at
			// 1, or when failed, it does not.
			if (attempt?.CorrectPercentage < 1f && attempt.Decision == true)
			{
				builder.OpenComponent<Card>(21);
				builder.AddComponentParameter(22, "Title", "Incorrect questions");
				builder.AddAttribute(23, "ChildContent", (RenderFragment)(cardBuilder =>
				{
					cardBuilder.OpenComponent<AutoRefreshingHxGrid<IncorrectAnswerContainer>>(24);
					cardBuilder.AddComponentParameter(25, "Hover", (bool?)false);
					// The grid request is applied to the IncorrectAnswers collection already held
					// on attempt, so no further API call is made for grid requests.
					cardBuilder.AddComponentParameter(26, "DataProvider", new GridDataProviderDelegate<IncorrectAnswerContainer>(request => Task.FromResult(request.ApplyTo(attempt.IncorrectAnswers))));
					cardBuilder.AddAttribute(27, "Columns", (RenderFragment)(columnsBuilder =>
					{
						columnsBuilder.OpenComponent<HxGridColumn<IncorrectAnswerContainer>>(28);
						columnsBuilder.AddComponentParameter(29, "HeaderText", "Question");
						columnsBuilder.AddComponentParameter(30, "ItemTextSelector", new Func<IncorrectAnswerContainer, string>(e => e.Question.Text));
						columnsBuilder.CloseComponent();
						columnsBuilder.AddMarkupContent(31, "\r\n\t\t\t\t");
						columnsBuilder.OpenComponent<HxGridColumn<IncorrectAnswerContainer>>(32);
						columnsBuilder.AddComponentParameter(33, "HeaderText", "Your Answer");
						columnsBuilder.AddComponentParameter(34, "ItemTextSelector", new Func<IncorrectAnswerContainer, string>(e => e.AnswerGiven));
						columnsBuilder.CloseComponent();
						columnsBuilder.AddMarkupContent(35, "\r\n\t\t\t\t");
						columnsBuilder.OpenComponent<HxGridColumn<IncorrectAnswerContainer>>(36);
						columnsBuilder.AddComponentParameter(37, "HeaderText", "Correct Answer");
						columnsBuilder.AddComponentParameter(38, "ItemTextSelector", new Func<IncorrectAnswerContainer, string>(e => e.Question.CorrectChoice));
						columnsBuilder.CloseComponent();
					}));
					cardBuilder.CloseComponent();
				}));
				builder.CloseComponent();
			}
		}
		protected override async Task OnInitializedAsync()
		{
			try
			{
				attempt = await Api.Exam.GetExamAttempt(Id);
			}
			catch (Exception ex)
			{
				// On failure attempt stays null, so the status card body stays hidden and the
				// incorrect-questions card is not rendered.
				Logger.LogError(ex.ToString());
				ShowAlert(AlertDanger, "Error", "Error loading exam or exam does not exist");
			}
		}
	}
}
