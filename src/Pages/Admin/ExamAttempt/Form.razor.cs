/*
 * A hand-built Blazor page that lets recruiters view or review a single exam attempt, loaded by
 * `Id` through `Api.ExamAttempt`. It renders a card whose body holds an edit form with the
 * candidate and exam names, grids of the provided and incorrect answers, and decision fields. The
 * decision fields are read-only rows or editable inputs, depending on `State` and on whether a
 * reviewer is recorded. `loadItem` fills the shared `model` that every builder reads. Saving posts
 * the model and navigates away, the override button forces a pass and then reloads, and the header
 * button asks the server to recalculate closure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Threading.Tasks;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Abstractions;
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.ExamAttempt
{
    /// <summary>
    /// Only users in the `Recruitment` role reach this page, and both the edit and the view URL
    /// route here with `Id` taken from the path.
    /// </summary>
    [Authorize(Roles = "Recruitment")]
    [Route("/Admin/ExamAttempt/Edit/{Id}")]
    [Route("/Admin/ExamAttempt/View/{Id}")]
    public class Form : EditablePageBase<Rhodius.Domain.ExamAttempt>
    {
        /// <summary>
        /// Each helper consumes a run of sequence numbers from its base, so the bases leave gaps.
        /// For example, `addYesNoSelect` at 90 uses 90 to 98, and `addTextInput` at 110 uses 110 to
        /// 115, leaving 116 to 118 for the save button and the two reference captures.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Card>(0);
            builder.AddComponentParameter(1, "Title", getCardTitle());
            // The body is hidden until the attempt has loaded, so the field builders below can
            // dereference model without null checks.
            builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => model is not null));
            builder.AddComponentParameter(3, "RightContent", (RenderFragment)buildRightContent);
            builder.AddComponentParameter(12, "ChildContent", (RenderFragment)buildCardBody);
            // Keeps the rendered `Card` instance in the `Card` property after each render.
            builder.AddComponentReferenceCapture(118, value => Card = (Card)value);
            builder.CloseComponent();
        }

        private void buildRightContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "input-group input-group-sm");
            builder.OpenElement(6, "button");
            builder.AddAttribute(7, "type", "button");
            builder.AddAttribute(8, "class", "btn btn-outline-secondary btn-sm");
            // The recalculate button only calls the API; it does not reload `model`, so the page
            // keeps showing the values it already holds.
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, recalculateClosure));
            builder.AddAttribute(10, "title", "Recalculate exam / course pass closure");
            builder.AddMarkupContent(11, "<i class=\"fa fa-calculator\"></i>");
            builder.CloseElement();
            builder.CloseElement();
        }

        private void buildCardBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ConditionalEditForm>(13);
            builder.AddComponentParameter(14, "Model", model);
            builder.AddComponentParameter(15, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddComponentParameter(16, "UseTabLoader", true);
            builder.AddComponentParameter(17, "IsLoading", IsLoading);
            // The form's `EditContext` argument is ignored, because every field binds straight to
            // `model`.
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment<EditContext>)(context => buildFormFields));
            builder.AddComponentReferenceCapture(117, value => editForm = (ConditionalEditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The validator and summary are added before the inputs so data-annotation errors on
        /// `model` show at the top of the form.
        /// </summary>
        private void buildFormFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(19);
            builder.CloseComponent();
            builder.OpenComponent<ValidationSummary>(21);
            builder.CloseComponent();

            // Candidate and exam names are shown as disabled inputs, but their callbacks still
            // write back into the nested `Item` objects.
            addTextInput(builder, 23, "User", false, model.User.Item.DisplayName,
                value => model.User.Item.DisplayName = value,
                () => model.User.Item.DisplayName);
            addTextInput(builder, 30, "Exam", false, model.Exam.Item.Name,
                value => model.Exam.Item.Name = value,
                () => model.Exam.Item.Name);

            // A lambda is passed rather than the collection, so each grid query reads whatever
            // `model.Answers` holds at that moment.
            addRow(builder, 37, "Answers provided", grid => buildAnswerGrid(grid, () => model.Answers, "Answer"));

            var incorrectAnswers = model.IncorrectAnswers;
            // The incorrect-answers grid appears only when the list is non-null and has at least
            // one entry.
            if (incorrectAnswers != null && incorrectAnswers.Count > 0)
            {
                addRow(builder, 51, "Incorrect Answers", grid => buildAnswerGrid(grid, () => model.IncorrectAnswers, "Correct Answer"));
            }

            // Read-only rows are shown when viewing, or once a reviewer is recorded even in edit
            // mode. For example, Edit with `Reviewer` null shows inputs, while Edit with a
            // reviewer set shows rows.
            if (State == ViewState.View || model.Reviewer != null)
            {
                addRow(builder, 65, "Reviewer", content => content.AddContent(0, model?.Reviewer?.Item?.DisplayName));
                addRow(builder, 70, "Exam Passed?", buildDecision);
                // The explanation is HTML-encoded before newlines become `<br />`, so line breaks
                // render while any markup typed into the text stays inert; a null explanation
                // stays null through the `?.`.
                addRow(builder, 81, "Explanation", content => content.AddContent(0, new MarkupString(WebUtility.HtmlEncode(model.DecisionExplanation)?.Replace("\n", "<br />\n"))));
                addRow(builder, 86, "Decided On", content => content.AddContent(0, model.DecidedOn.Humanize()));
            }
            else
            {
                addYesNoSelect(builder, 90, "Exam passed?", model.Decision,
                    value => model.Decision = value,
                    () => model.Decision);
                addYesNoSelect(builder, 100, "Show decision", model.ShowDecision,
                    value => model.ShowDecision = value,
                    () => model.ShowDecision);
                // In this branch `State` is not `View`, so `Disabled` is false and the explanation
                // stays editable.
                addTextInput(builder, 110, "Decision explanation", !Disabled, model.DecisionExplanation,
                    value => model.DecisionExplanation = value,
                    () => model.DecisionExplanation);
            }

            // Because `Disabled` can only be true in `View`, in practice this is the same case as
            // the input branch above: editing with no reviewer yet.
            if (!Disabled && model.Reviewer == null && State == ViewState.Edit)
            {
                builder.AddMarkupContent(116, "<div><button type=\"submit\" class=\"btn btn-primary float-right\">Save</button></div>");
            }
        }

        /// <summary>
        /// Uses six sequence numbers, `sequence` through `sequence + 5`.
        /// </summary>
        private void addTextInput(RenderTreeBuilder builder, int sequence, string label, bool enabled, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<RowInputText>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Enabled", enabled);
            builder.AddComponentParameter(sequence + 3, "Value", value);
            builder.AddComponentParameter(sequence + 4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(sequence + 5, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses nine sequence numbers, `sequence` through `sequence + 8`, and offers only
        /// `true`/`false`, each widened to `bool?` for binding.
        /// </summary>
        private void addYesNoSelect(RenderTreeBuilder builder, int sequence, string label, bool? value, Action<bool?> setValue, Expression<Func<bool?>> valueExpression)
        {
            builder.OpenComponent<RowInputSelect<bool?, bool>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Enabled", !Disabled);
            builder.AddComponentParameter(sequence + 3, "Data", new[] { true, false });
            builder.AddComponentParameter(sequence + 4, "ValueSelector", new Func<bool, bool?>(b => b));
            builder.AddComponentParameter(sequence + 5, "data-style", "btn-highlight");
            builder.AddComponentParameter(sequence + 6, "Value", value);
            builder.AddComponentParameter(sequence + 7, "ValueChanged", EventCallback.Factory.Create<bool?>(this, setValue));
            builder.AddComponentParameter(sequence + 8, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses three sequence numbers, `sequence` through `sequence + 2`.
        /// </summary>
        private static void addRow(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
        {
            builder.OpenComponent<Row>(sequence);
            builder.AddComponentParameter(sequence + 1, "Title", title);
            builder.AddComponentParameter(sequence + 2, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers restart at 0 here because the grid is built inside its own render
        /// fragment. The data provider materializes the answers on every request and pages that
        /// list.
        /// </summary>
        private static void buildAnswerGrid(RenderTreeBuilder builder, Func<IEnumerable<KeyValuePair<string, string>>> answers, string valueHeader)
        {
            builder.OpenComponent<AutoRefreshingHxGrid<KeyValuePair<string, string>>>(0);
            builder.AddComponentParameter(1, "Hover", true);
            builder.AddComponentParameter(2, "DataProvider", new GridDataProviderDelegate<KeyValuePair<string, string>>(request =>
                Task.FromResult(Grid.GetGridDataProviderWithPaging(answers().ToList(), request))));
            builder.AddComponentParameter(3, "Columns", (RenderFragment)(columns =>
            {
                addTextColumn(columns, 4, "Question", e => e.Key);
                addTextColumn(columns, 7, valueHeader, e => e.Value);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The column shows the selected string of each question/answer pair under `header`.
        /// </summary>
        private static void addTextColumn(RenderTreeBuilder builder, int sequence, string header, Func<KeyValuePair<string, string>, string> selector)
        {
            builder.OpenComponent<HxGridColumn<KeyValuePair<string, string>>>(sequence);
            builder.AddComponentParameter(sequence + 1, "HeaderText", header);
            builder.AddComponentParameter(sequence + 2, "ItemTextSelector", selector);
            builder.CloseComponent();
        }

        /// <summary>
        /// Writes the decision as text, which is empty for null. The override button appears only
        /// for an explicit `false`, so an undecided attempt offers no override.
        /// </summary>
        private void buildDecision(RenderTreeBuilder builder)
        {
            builder.AddContent(73, model?.Decision.ToString());
            if (model?.Decision is false)
            {
                builder.OpenComponent<HxButton>(74);
                builder.AddComponentParameter(75, "Color", ThemeColor.Danger);
                builder.AddComponentParameter(76, "Size", ButtonSize.Small);
                builder.AddComponentParameter(77, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandlePass));
                builder.AddComponentParameter(78, "ChildContent", (RenderFragment)(content => content.AddContent(79, "Override - Pass")));
                builder.CloseComponent();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Runs the base class's URL view-state setup when the component first initializes.
            await DefaultUrlViewState();
        }

        private string getCardTitle()
        {
            // The title switches on `State`, and `model` may still be null on the first render, so
            // the exam name is read with null-conditionals.
            return State switch
            {
                ViewState.View => $"Viewing Exam attempt \"{model?.Exam?.Item?.Name}\"",
                ViewState.Edit => $"Editing Exam attempt \"{model?.Exam?.Item?.Name}\""
            };
        }

        /// <summary>
        /// The page is disabled only when viewing an attempt that has no decision yet. For example,
        /// `View` with `Decision` false is not disabled, which keeps the override path usable.
        /// </summary>
        protected override bool Disabled => State == ViewState.View && (model?.Decision is null);
        
        protected override async Task loadItem()
        {
            // `IsLoading` drives the form's tab loader, and `StateHasChanged` re-renders with the
            // fetched attempt, which also makes the card body visible.
            IsLoading = true;
            model = await Api.ExamAttempt.Get(Id);
            IsLoading = false;
            StateHasChanged();
        }

        private async Task HandleValidSubmit()
        {
            // The save is awaited before the success alert and the navigation back to the
            // exam-attempt list.
            await Api.ExamAttempt.Save(model);
            ShowAlert(AlertSuccess, "Item Saved", "Saved");
            PageRoutes.Admin_ExamAttempt(NavigationManager);
        }

        private async Task HandlePass()
        {
            // The forced pass happens only after confirmation. Reloading afterwards refreshes
            // `Decision`, so `buildDecision` re-renders with the new result.
            if (await MessageBox.ConfirmAsync("Confirm", "Are you sure you want to override this exam result with a pass?"))
            {
                await Api.ExamAttempt.ForcePass(Id);
                await loadItem();
            }
        }
        
        
        private async Task recalculateClosure() {
            await Api.ExamAttempt.RecalculateClosure(Id);
        }
        
    }
}
