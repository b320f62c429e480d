/*
 * Renders an exam-taking form for the attempt named by the route Id and sends the completed
 * answers back. OnInitializedAsync fetches the questions into AttemptInput through Api.Exam.
 * BuildRenderTree then draws one card per entry in AttemptInput.Answers and binds each input
 * directly to that entry's Answer. HandleValidSubmit posts that same AttemptInput object, so
 * whatever was typed into the form is what gets submitted. It then navigates to the result page
 * using the Id the server returns.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.Rhodius.Domain;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Exam
{
	[Authorize]
	[Route("/Exam/TakeExam/{Id}")]
	public class TakeExam : PageBase
	{
		/// <summary>
		/// Filled by the reference capture in BuildRenderTree once the form component instance
		/// exists; it is null before that.
		/// </summary>
		protected EditForm? editForm { get; set; }
		/// <summary>
		/// Passed to the form as its IsLoading parameter; set true before the questions are fetched
		/// and set back to false only after they load successfully.
		/// </summary>
		protected bool IsLoading { get; set; } = false;
		/// <summary>
		/// Assigned only from GetExamQuestions, so it is null until that call returns, while the
		/// form body reads it on every render.
		/// </summary>
		private ExamAttemptInput AttemptInput { get; set; } = null!;
		[Parameter]
		public string Id { get; set; } = null!;
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Card>(0);
			builder.AddComponentParameter(1, "Title", "Take Exam");
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
			{
				cardBuilder.OpenComponent<ConditionalEditForm>(3);
				cardBuilder.AddComponentParameter(4, "Model", AttemptInput);
				cardBuilder.AddComponentParameter(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
				cardBuilder.AddComponentParameter(6, "UseTabLoader", true);
				cardBuilder.AddComponentParameter(7, "IsLoading", IsLoading);
				// Sequence numbers inside this fragment are fixed literals, so each loop iteration
				// reuses 12 to 34 and the diff matches frames by their position in source, not by
				// question.
				cardBuilder.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
				{
					formBuilder.OpenComponent<DataAnnotationsValidator>(9);
					formBuilder.CloseComponent();
					formBuilder.AddMarkupContent(10, "\r\n\t\t");
					formBuilder.OpenComponent<ValidationSummary>(11);
					formBuilder.CloseComponent();
					foreach (var question in AttemptInput.Answers)
					{
						formBuilder.OpenComponent<Card>(12);
						formBuilder.AddComponentParameter(13, "Title", "Question");
						formBuilder.AddComponentParameter(14, "CardClass", "card notice");
						formBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(questionBuilder =>
						{
							questionBuilder.OpenElement(16, "b");
							questionBuilder.AddContent(17, question.Text);
							questionBuilder.CloseElement();
							// FreeEntry questions get a text box and all others a dropdown filled
							// from question.Choices; both kinds write into the same
							// question.Answer.
							if (question.FreeEntry)
							{
								questionBuilder.OpenComponent<RowInputText>(18);
								questionBuilder.AddComponentParameter(19, "required", "true");
								questionBuilder.AddComponentParameter(20, "CssClass", "pt-3");
								questionBuilder.AddComponentParameter(21, "Value", question.Answer);
								// foreach gives each iteration its own question variable, so each
								// callback updates only the entry it was rendered for.
								questionBuilder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => question.Answer = value));
								questionBuilder.AddComponentParameter(23, "ValueExpression", (Expression<Func<string>>)(() => question.Answer));
								questionBuilder.CloseComponent();
							}
							else
							{
								questionBuilder.OpenComponent<RowInputSelect<string, string>>(24);
								questionBuilder.AddComponentParameter(25, "CssClass", "row form-group mt-3");
								questionBuilder.AddComponentParameter(26, "LabelCssClass", "col-sm-2 pt-2");
								questionBuilder.AddComponentParameter(27, "Label", "Answer");
								questionBuilder.AddComponentParameter(28, "NullText", "(Select)");
								questionBuilder.AddComponentParameter(29, "Data", question.Choices);
								questionBuilder.AddComponentParameter(30, "data-style", "btn-highlight");
								questionBuilder.AddComponentParameter(31, "required", "true");
								questionBuilder.AddComponentParameter(32, "Value", question.Answer);
								questionBuilder.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => question.Answer = value));
								questionBuilder.AddComponentParameter(34, "ValueExpression", (Expression<Func<string>>)(() => question.Answer));
								questionBuilder.CloseComponent();
							}
						}));
						formBuilder.CloseComponent();
					}
					formBuilder.OpenElement(35, "div");
					formBuilder.OpenElement(36, "button");
					formBuilder.AddAttribute(37, "type", "submit");
					// The button stays disabled while any answer is null, empty or whitespace; for
					// answers "A" and " ", Any returns true and the button is disabled.
					formBuilder.AddAttribute(38, "disabled", AttemptInput.Answers.Any(f => string.IsNullOrWhiteSpace(f.Answer) || f.Answer.Length == 0));
					formBuilder.AddAttribute(39, "class", "btn btn-primary float-end");
					formBuilder.AddContent(40, "Submit Exam");
					formBuilder.CloseElement();
					formBuilder.CloseElement();
				}));
				cardBuilder.AddComponentReferenceCapture(41, value => editForm = (ConditionalEditForm)value);
				cardBuilder.CloseComponent();
			}));
			builder.CloseComponent();
		}
		protected override async Task OnInitializedAsync()
		{
			// Setting IsLoading and calling UpdateUI before the await lets the loader show while
			// the request is in flight.
			IsLoading = true;
			await UpdateUI();
			try
			{
				AttemptInput = await Api.Exam.GetExamQuestions(Id);
			}
			catch (Exception ex)
			{
				// Any failure, whatever its cause, is reported with the attempts-exceeded message,
				// and the early return leaves IsLoading true.
				Logger.LogWarning("Error on load\n\n" + ex);
				ShowAlert(AlertDanger, "Error loading exam", "You have exceed the number of attempts for this exam.", autoHide: false, 5);
				return;
			}
			IsLoading = false;
			await UpdateUI();
		}
		private async Task HandleValidSubmit()
		{
			try
			{
				// Navigation below uses the Id from this submit result, not the route Id.
				var result = await Api.Exam.SubmitExamAttempt(Id, AttemptInput);
				ShowAlert(AlertSuccess, "Submitted!", "Your exam was submitted", autoHide: true, 5);
				PageRoutes.Exam_ViewExam(NavigationManager, result.Id);
			}
			catch (Exception ex)
			{
				// The alert shows the full exception text, including its stack trace.
				AlertService.ShowAlert(new() { Title = "There was an error submitting this exam", Description = $"The error was: {ex}", Level = AlertDanger });
			}
		}
	}
}
