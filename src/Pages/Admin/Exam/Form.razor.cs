/*
 * Builds, in code instead of markup, the admin page for adding, editing and viewing an exam, and
 * requires the Recruitment role. The page loads the exam through Api.Exam and binds its settings
 * and minimum rank to form rows. It lists the exam's questions in a grid whose buttons reorder,
 * delete or open them. Opening a question stores it in questionToEdit and shows a modal, whose
 * body is rebuilt from that field and edits the question's text, answer mode, correct option and
 * choices directly on the model. Saving first checks for unanswered choice questions and asks for
 * confirmation if there are any, then saves and navigates through PageRoutes.Admin_Exam.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using Domain = FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Exam
{
    /// <summary>
    /// Three routes share this one component. Add carries no Id, while Edit and View carry the exam
    /// Id as a route segment. The inherited State decides the card title and whether the extra tab
    /// card is rendered.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize(Roles = "Recruitment")]
    [Route("/Admin/Exam/Add")]
    [Route("/Admin/Exam/Edit/{Id}")]
    [Route("/Admin/Exam/View/{Id}")]
    public class Form : EditablePageBase<Domain.Exam>
    {
        /// <summary>
        /// Holds the question-editor HxModal, captured by the reference capture at sequence 270. It
        /// is assigned only after the modal has rendered, so showing or hiding it depends on the
        /// page having rendered once.
        /// </summary>
        HxModal offCanvas;

        /// <summary>
        /// The question open in the modal, set to the grid row's question object. Every edit in the
        /// modal is written straight onto that object, and nothing restores earlier values. While
        /// it is null the modal body renders nothing.
        /// </summary>
        Domain.Question questionToEdit { get; set; }

        /// <summary>
        /// Holds the choice text typed into the modal's Add New box. AddNewItem appends it to
        /// questionToEdit.Choices and then empties it.
        /// </summary>
        public string AddNewQuestionValue { get; set; }

        [Inject] GoLive.Blazor.Controls.ConsoleLogger logger { get; set; }

        /// <summary>
        /// Renders three blocks in this order: the card holding the edit form, then the tab card
        /// (only in View state), then the question modal, which is always rendered but stays hidden
        /// until shown. Sequence numbers run on through the helper methods: 9 to 162 for the form
        /// and 186 to 264 for the modal body. Each source position keeps a fixed number, which the
        /// renderer uses to match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Card>(0);
            builder.AddComponentParameter(1, "Title", getCardTitle());
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardContent =>
            {
                cardContent.OpenComponent<ConditionalEditForm>(3);
                cardContent.AddComponentParameter(4, "Model", model);
                // Only a submit that passes DataAnnotationsValidator reaches HandleValidSubmit.
                // The EventCallback has this page as its receiver, so the page re-renders when it
                // completes.
                cardContent.AddComponentParameter(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(HandleValidSubmit)));
                cardContent.AddComponentParameter(6, "UseTabLoader", true);
                // IsLoading is passed as a value at render time. loadItem clears it and calls
                // StateHasChanged so the form picks up the new value once the exam has arrived.
                cardContent.AddComponentParameter(7, "IsLoading", IsLoading);
                // The EditContext handed in is not used. The fields bind directly to model inside
                // BuildFormContent.
                cardContent.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
                cardContent.AddComponentReferenceCapture(163, value => editForm = (ConditionalEditForm)value);
                cardContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(164, value => Card = (Card)value);
            builder.CloseComponent();

            // The tab card exists only when viewing. Its body stays hidden until model is
            // non-null, because the Heralds tab passes model to AdditionalHeraldsTaken.
            if (State == ViewState.View)
            {
                builder.OpenComponent<CardTab>(165);
                builder.AddComponentParameter(166, "Title", "");
                builder.AddComponentParameter(167, "BodyVisibilityCondition", new Func<bool>(() => model != null));
                builder.AddAttribute(168, "ChildContent", (RenderFragment)(tabs =>
                {
                    tabs.OpenComponent<TabsPage>(169);
                    tabs.AddComponentParameter(170, "Title", "--->");
                    // The placeholder page is the default, so no data panel loads until the user
                    // picks a tab.
                    tabs.AddComponentParameter(171, "ShowAsDefault", true);
                    tabs.AddAttribute(172, "ChildContent", (RenderFragment)(page => page.AddMarkupContent(173, "\r\n\t\t\tPick a panel to load data.\r\n\t\t")));
                    tabs.CloseComponent();
                    tabs.AddMarkupContent(174, "\r\n\t\t");
                    tabs.OpenComponent<TabsPage>(175);
                    tabs.AddComponentParameter(176, "Title", "Heralds Passed");
                    tabs.AddAttribute(177, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<AdditionalHeraldsTaken>(178);
                        page.AddComponentParameter(179, "ExamToView", model);
                        page.CloseComponent();
                    }));
                    tabs.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // A static backdrop with no close button means clicking outside does not dismiss the
            // modal. The footer's Close button is how it is closed.
            builder.OpenComponent<HxModal>(180);
            builder.AddComponentParameter(181, "Title", "Edit Questions");
            builder.AddComponentParameter(182, "Backdrop", (ModalBackdrop?)ModalBackdrop.Static);
            builder.AddComponentParameter(183, "Size", (ModalSize?)ModalSize.Small);
            builder.AddComponentParameter(184, "ShowCloseButton", (bool?)false);
            builder.AddAttribute(185, "BodyTemplate", (RenderFragment)BuildQuestionEditor);
            builder.AddAttribute(265, "FooterTemplate", (RenderFragment)(footer =>
            {
                footer.OpenComponent<HxButton>(266);
                // Hiding only closes the modal. questionToEdit keeps its value, and changes
                // already written to the question remain on the model.
                footer.AddComponentParameter(267, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => await offCanvas.HideAsync())));
                footer.AddComponentParameter(268, "Text", "Close");
                footer.AddComponentParameter(269, "Color", (ThemeColor?)ThemeColor.Secondary);
                footer.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(270, value => offCanvas = (HxModal)value);
            builder.CloseComponent();
        }

		protected async override Task OnInitializedAsync()
        {
            await DefaultUrlViewState();
        }

        /// <summary>
        /// Appends a placeholder question to the end of model.Questions. It exists only in memory
        /// until the whole exam is saved. StateHasChanged re-renders the page so the grid, which
        /// reads model.Questions through its data provider, can show the new row.
        /// </summary>
        async Task AddNewQuestion()
        {
            var question = new Domain.Question
            {
                Text = "Newly added question",
            };

            model.Questions.Add(question);
            StateHasChanged();
        }

        /// <summary>
        /// In the View and Edit states the title uses model?.Name, so before the exam loads it
        /// shows empty quotes instead of throwing. Any other state value throws
        /// SwitchExpressionException.
        /// </summary>
        private string getCardTitle()
        {
            return this.State switch
            {
                ViewState.View => "Viewing Exam \"" + model?.Name + "\"",
                ViewState.Edit => "Editing Exam \"" + model?.Name + "\"",
                ViewState.Add => "Adding new Exam",
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(),
            };
        }

        /// <summary>
        /// Fetches the exam whose Id came from the route, with IsLoading set around the call. If
        /// Api.Exam.Get throws, the exception propagates and IsLoading stays true.
        /// </summary>
        protected async override Task loadItem()
        {
            IsLoading = true;
            model = await Api.Exam.Get(Id);
            IsLoading = false;

            StateHasChanged();
        }

        /// <summary>
        /// Runs only after validation passes. The unanswered-question check is skipped entirely
        /// when RequiresManualApproval is set; the NO ANSWER SET badge in the grid is hidden under
        /// the same flag.
        /// </summary>
        private async Task HandleValidSubmit()
        {
            //check for any questions without a correct choice
            if (!model.RequiresManualApproval)
            {
                // A question counts as unanswered only when it is not free entry, has at least one
                // choice, and has a null or empty CorrectChoice. Example: a choice question with
                // options A and B and no correct option triggers the prompt, while the same
                // question with no options does not.
                if (model.Questions.Any(r => r.FreeEntry is false && r.Choices.Count > 0 && string.IsNullOrEmpty(r.CorrectChoice)))
                {
                    // Declining returns without saving or navigating, and leaves the form as it is
                    // so answers can still be set.
                    if (await Controls.Ext.ConfirmAsync(MessageBox, "Confirm", "Are you sure you want to save this exam? One or more questions don't have a correct choice set") is false)
                        return;
                }
            }



			// Save, the success alert and navigation run in this order. If Save throws, neither
			// the alert nor the navigation happens.
			await Api.Exam.Save(model);
            ShowAlert(AlertSuccess, "Item Saved", "Saved", true);
			PageRoutes.Admin_Exam(NavigationManager);
		}

		/// <summary>
		/// Removes the question from the exam passed in (the grid passes model), but only after the
		/// user confirms. The removal stays in memory until the exam is saved.
		/// </summary>
		async Task handleDelete(Domain.Exam exam, Domain.Question value)
        {
            if (await Controls.Ext.ConfirmAsync(MessageBox, "Delete?", "Are you sure you want to remove question " + value.Text + "?"))
            {
                exam.Questions.Remove(value);
                StateHasChanged();
            }
        }

        /// <summary>
        /// questionToEdit must be set before the modal is shown. Its body is built from that field,
        /// so this order makes it render the chosen question instead of the previous one or
        /// nothing. UpdateUI runs between the two steps.
        /// </summary>
        async Task HandleShowSidePanel(Domain.Question question)
        {
            questionToEdit = question;
			await UpdateUI();
			await offCanvas.ShowAsync();
		}

        /// <summary>
        /// Blank or whitespace-only text is ignored. Any other text is appended exactly as typed,
        /// so a duplicate of an existing choice is accepted. The box is then cleared for the next
        /// entry.
        /// </summary>
        private void AddNewItem()
        {
            if (string.IsNullOrWhiteSpace(AddNewQuestionValue))
                return;

            questionToEdit.Choices.Add(AddNewQuestionValue);
            AddNewQuestionValue = string.Empty;

            StateHasChanged();
        }

        /// <summary>
        /// Choices are identified by their text. The correct choice is cleared first, comparing
        /// exactly as Remove does, so removing the option it points to does not leave it naming an
        /// option that no longer exists.
        /// </summary>
        private async Task deleteQuestionChoice(string itemValue)
        {
            if (string.Equals(questionToEdit.CorrectChoice, itemValue))
                questionToEdit.CorrectChoice = null;
            // No StateHasChanged call is needed here. The delete button's EventCallback has this
            // page as its receiver, so the page re-renders once this task completes.
            questionToEdit.Choices.Remove(itemValue);
        }

        /// <summary>
        /// Builds the form fields in a fixed order. Nullable types (long? Version, int? limits) let
        /// those number inputs be left empty, while PassRate is a plain float and always holds a
        /// number. Every input takes Enabled = !Disabled, and the Save button is emitted only when
        /// the form is not Disabled.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder form)
        {
            form.OpenComponent<DataAnnotationsValidator>(9);
            form.CloseComponent();
            form.AddMarkupContent(10, "\r\n\t\t");
            form.OpenComponent<ValidationSummary>(11);
            form.CloseComponent();
            form.AddMarkupContent(12, "\r\n\r\n\t\t");

            // Each helper uses a block of sequence numbers starting at its base. AddNumberInput at
            // 13 uses 13 to 18, so the next frame here is 19. AddYesNoSelect at 41 uses 41 to 48,
            // so the next frame is 49.
            AddNumberInput<long?>(form, 13, "Version", model.Version, value => model.Version = value, () => model.Version);
            form.AddMarkupContent(19, "\r\n\t\t");

            form.OpenComponent<RowInputText>(20);
            form.AddComponentParameter(21, "Label", "Name");
            form.AddComponentParameter(22, "Enabled", (bool?)!Disabled);
            form.AddComponentParameter(23, "Value", model.Name);
            form.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => model.Name = value)));
            form.AddComponentParameter(25, "ValueExpression", (Expression<Func<string>>)(() => model.Name));
            form.CloseComponent();
            form.AddMarkupContent(26, "\r\n\t\t");

            AddNumberInput<float>(form, 27, "Pass Rate (as a percentage, so 0.8 = 80%)", model.PassRate, value => model.PassRate = value, () => model.PassRate);
            form.AddMarkupContent(33, "\r\n\t\t");
            AddNumberInput<int?>(form, 34, "Max no. of attempts", model.ExamLimit, value => model.ExamLimit = value, () => model.ExamLimit);
            form.AddMarkupContent(40, "\r\n\t\t");

            AddYesNoSelect(form, 41, "Sliding 30 day window?", model.Sliding30DayWindow, value => model.Sliding30DayWindow = value, () => model.Sliding30DayWindow);
            form.AddMarkupContent(49, "\r\n\t\t");
            AddYesNoSelect(form, 50, "Requires Manual Approval?", model.RequiresManualApproval, value => model.RequiresManualApproval = value, () => model.RequiresManualApproval);
            form.AddMarkupContent(58, "\r\n\t\t\r\n\t\t");

            AddNumberInput<int?>(form, 59, "Max questions to show", model.MaxQuestionsToShow, value => model.MaxQuestionsToShow = value, () => model.MaxQuestionsToShow);
            form.AddMarkupContent(65, "\r\n\t\t");

            AddYesNoSelect(form, 66, "Random question order?", model.RandomiseQuestions, value => model.RandomiseQuestions = value, () => model.RandomiseQuestions);
            form.AddMarkupContent(74, "\r\n\t\t");
            AddYesNoSelect(form, 75, "Random answer order?", model.RandomiseAnswers, value => model.RandomiseAnswers = value, () => model.RandomiseAnswers);
            form.AddMarkupContent(83, "\r\n\t\t\r\n\t\t");

            form.OpenComponent<Row>(84);
            form.AddComponentParameter(85, "Title", "Minimum Rank");
            form.AddComponentParameter(86, "ContentCssClass", "col-sm-9 pl-0");
            form.AddAttribute(87, "ChildContent", (RenderFragment)BuildMinimumRankPicker);
            form.CloseComponent();
            form.AddMarkupContent(100, "\r\n\r\n\t\t");

            form.OpenComponent<Row>(101);
            form.AddComponentParameter(102, "Title", "Questions");
            form.AddAttribute(103, "ChildContent", (RenderFragment)BuildQuestionList);
            form.CloseComponent();

            if (!Disabled)
            {
                // A plain submit button posts the EditForm. That runs validation and, on success,
                // HandleValidSubmit.
                form.AddMarkupContent(162, "<div><button type=\"submit\" class=\"btn btn-primary float-end\">Save</button></div>");
            }
        }

        /// <summary>
        /// Binds model.RankOrderRequirement, a Ref&lt;Domain.Rank&gt;, to a popup picker.
        /// GetSingleValue looks up one rank by its string key. GetPossibleValues pages through
        /// ranks using the picker's current page, filter text and page size. Both the text
        /// expression and the display content show the referenced item's Name.
        /// </summary>
        private void BuildMinimumRankPicker(RenderTreeBuilder picker)
        {
            picker.OpenComponent<PopupSingleAssignmentContainer<Domain.Rank>>(88);
            picker.AddComponentParameter(89, "DisplayName", "Minimum Rank");
            picker.AddComponentParameter(90, "TextExpression", new Func<Ref<Domain.Rank>, string>(e => e.Item.Name));
            picker.AddComponentParameter(91, "GetSingleValue", new Func<string, Task<Domain.Rank>>(s => Api.Rank.Get(s)));
            picker.AddComponentParameter(92, "GetPossibleValues", new Func<FENRADEX.MainWebsite.Web.Shared.PagedResponseParameters, Task<GoLive.Blazor.Controls.PagedResponse<Domain.Rank>>>(
                async parameters => await Api.Rank.GetPaged(parameters.CurrentPage, parameters.FilterText, parameters.PageSize)));
            picker.AddComponentParameter(93, "UnassignedDisplay", "(None Assigned)");
            picker.AddComponentParameter(94, "AssignedUnknownDisplay", "(Assigned)");
            picker.AddComponentParameter(95, "Value", model.RankOrderRequirement);
            picker.AddComponentParameter(96, "ValueChanged", EventCallback.Factory.Create<Ref<Domain.Rank>>(this, new Action<Ref<Domain.Rank>>(value => model.RankOrderRequirement = value)));
            picker.AddComponentParameter(97, "ValueExpression", (Expression<Func<Ref<Domain.Rank>>>)(() => model.RankOrderRequirement));
            picker.AddAttribute(98, "DisplayContent", (RenderFragment<Ref<Domain.Rank>>)(mainContext => content => content.AddContent(99, mainContext.Item.Name)));
            picker.CloseComponent();
        }

        /// <summary>
        /// Lists questions straight from model.Questions, up to 100 rows per page. Adding, deleting
        /// or reordering therefore changes the grid's source list itself, and that list is what
        /// Save sends.
        /// </summary>
        private void BuildQuestionList(RenderTreeBuilder list)
        {
            list.OpenComponent<AutoRefreshingHxGrid<Domain.Question>>(104);
            list.AddComponentParameter(105, "DataProvider", new GridDataProviderDelegate<Domain.Question>(request => Grid.GetGridDataProvider2WithPaging<Domain.Question>(model.Questions, request)));
            list.AddComponentParameter(106, "Hover", (bool?)true);
            list.AddComponentParameter(107, "Striped", (bool?)true);
            list.AddComponentParameter(108, "PageSize", (int?)100);
            list.AddAttribute(109, "Columns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<HxGridColumn<Domain.Question>>(110);
                columns.AddComponentParameter(111, "HeaderText", "Question Text");
                // Humanizer's Truncate shortens Text to at most 80 characters. A null Text leaves
                // the cell empty through the null-conditional.
                columns.AddComponentParameter(112, "ItemTextSelector", new Func<Domain.Question, string>(e => e.Text?.Truncate(80)));
                columns.CloseComponent();
                columns.AddMarkupContent(113, "\r\n\t\t\t\t\t");

                columns.OpenComponent<HxGridColumn<Domain.Question>>(114);
                columns.AddComponentParameter(115, "HeaderText", "Free Entry?");
                columns.AddComponentParameter(116, "ItemTextSelector", new Func<Domain.Question, string>(e => e.FreeEntry.ToString()));
                columns.CloseComponent();
                columns.AddMarkupContent(117, "\r\n\t\t\t\t\t");

                columns.OpenComponent<HxGridColumn<Domain.Question>>(118);
                columns.AddComponentParameter(119, "HeaderText", "No. Options");
                // Choices?.Count leaves the cell empty when Choices is null.
                columns.AddComponentParameter(120, "ItemTextSelector", new Func<Domain.Question, string>(e => e.Choices?.Count.ToString()));
                columns.CloseComponent();
                columns.AddMarkupContent(121, "\r\n\t\t\t\t\t");

                columns.OpenComponent<HxGridColumn<Domain.Question>>(122);
                columns.AddAttribute(123, "ItemTemplate", (RenderFragment<Domain.Question>)(q => cell =>
                {
                    // Uses the same unanswered rule as HandleValidSubmit, so the badge marks
                    // exactly the questions that would trigger the save prompt.
                    if (!q.FreeEntry && q.Choices.Count > 0 && string.IsNullOrEmpty(q.CorrectChoice) && !model.RequiresManualApproval)
                    {
                        cell.OpenComponent<HxBadge>(124);
                        cell.AddComponentParameter(125, "Color", (ThemeColor?)ThemeColor.Danger);
                        cell.AddAttribute(126, "ChildContent", (RenderFragment)(badge => badge.AddContent(127, "NO ANSWER SET")));
                        cell.CloseComponent();
                    }

                    cell.OpenComponent<HxButtonGroup>(128);
                    cell.AddComponentParameter(129, "CssClass", "float-right");
                    cell.AddAttribute(130, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<HxButton>(131);
                        // Up is enabled on every row except the first, and down on every row
                        // except the last. Example with 3 questions: index 0 has only down, index
                        // 1 has both, index 2 has only up.
                        buttons.AddComponentParameter(132, "Enabled", (bool?)(model.Questions.IndexOf(q) > 0));
                        buttons.AddComponentParameter(133, "class", "btn-square btn btn-sm btn-primary");
                        buttons.AddComponentParameter(134, "Icon", BootstrapIcon.ChevronUp);
                        // MoveUp and MoveDown reorder model.Questions in place. The page
                        // re-renders through the EventCallback receiver, so the grid shows the new
                        // order.
                        buttons.AddComponentParameter(135, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => Controls.Ext.MoveUp(model.Questions, q))));
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(136, "\r\n\t\t\t\t\t\t\t\t");

                        buttons.OpenComponent<HxButton>(137);
                        buttons.AddComponentParameter(138, "Enabled", (bool?)(model.Questions.IndexOf(q) < model.Questions.Count - 1 && model.Questions.Count > 1));
                        buttons.AddComponentParameter(139, "class", "btn-square btn btn-sm btn-primary");
                        buttons.AddComponentParameter(140, "Icon", BootstrapIcon.ChevronDown);
                        buttons.AddComponentParameter(141, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => Controls.Ext.MoveDown(model.Questions, q))));
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(142, "\r\n\r\n\t\t\t\t\t\t\t\t");

                        buttons.OpenComponent<HxButton>(143);
                        buttons.AddComponentParameter(144, "Icon", BootstrapIcon.Pencil);
                        buttons.AddComponentParameter(145, "CssClass", "btn-warning");
                        buttons.AddComponentParameter(146, "Size", (ButtonSize?)ButtonSize.Small);
                        buttons.AddComponentParameter(147, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => await HandleShowSidePanel(q))));
                        buttons.AddComponentParameter(148, "Tooltip", "Edit");
                        buttons.CloseComponent();
                        buttons.AddMarkupContent(149, "\r\n\t\t\t\t\t\t\t\t");

                        buttons.OpenComponent<HxButton>(150);
                        buttons.AddComponentParameter(151, "Icon", BootstrapIcon.Trash3);
                        buttons.AddComponentParameter(152, "CssClass", "btn-danger");
                        buttons.AddComponentParameter(153, "Size", (ButtonSize?)ButtonSize.Small);
                        // Passes model as the exam, so handleDelete removes this row's question
                        // from the very list the grid shows.
                        buttons.AddComponentParameter(154, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<MouseEventArgs, Task>(async _ => await handleDelete(model, q))));
                        buttons.AddComponentParameter(155, "Tooltip", "Delete");
                        buttons.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            list.CloseComponent();
            list.AddMarkupContent(156, "\r\n\t\t\t");

            list.OpenComponent<HxButton>(157);
            list.AddComponentParameter(158, "Text", "Add New Question");
            list.AddComponentParameter(159, "Icon", BootstrapIcon.PlusCircle);
            list.AddComponentParameter(160, "Color", (ThemeColor?)ThemeColor.Primary);
            list.AddComponentParameter(161, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => await AddNewQuestion())));
            list.CloseComponent();
        }

        /// <summary>
        /// Renders the modal body for questionToEdit, or nothing if no question has been opened.
        /// The FreeEntry select decides which of two mutually exclusive sections follows. Free
        /// entry shows the text-area toggle and a prefix field; otherwise the body shows the
        /// correct-option select, the choices grid and the Add New box. Switching FreeEntry keeps
        /// Choices and CorrectChoice on the object and only hides them.
        /// </summary>
        private void BuildQuestionEditor(RenderTreeBuilder body)
        {
            if (questionToEdit == null)
                return;

            body.OpenComponent<RowInputTextArea>(186);
            body.AddComponentParameter(187, "Label", "Text");
            body.AddComponentParameter(188, "Value", questionToEdit.Text);
            body.AddComponentParameter(189, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => questionToEdit.Text = value)));
            body.AddComponentParameter(190, "ValueExpression", (Expression<Func<string>>)(() => questionToEdit.Text));
            body.CloseComponent();
            body.AddMarkupContent(191, "\r\n\t\t\t");

            // The helper at base 192 uses 192 to 199, so the free-entry block starts at 200.
            AddYesNoSelect(body, 192, "Free Text Entry?", questionToEdit.FreeEntry, value => questionToEdit.FreeEntry = value, () => questionToEdit.FreeEntry);

            if (questionToEdit.FreeEntry)
            {
                AddYesNoSelect(body, 200, "Text Area?", questionToEdit.TextArea, value => questionToEdit.TextArea = value, () => questionToEdit.TextArea);
                body.AddMarkupContent(208, "\r\n\t\t\t\t");

                body.OpenComponent<RowInputText>(209);
                body.AddComponentParameter(210, "Label", "Prefix Free Entry with");
                body.AddComponentParameter(211, "Value", questionToEdit.PrefixFreeEntry);
                body.AddComponentParameter(212, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => questionToEdit.PrefixFreeEntry = value)));
                body.AddComponentParameter(213, "ValueExpression", (Expression<Func<string>>)(() => questionToEdit.PrefixFreeEntry));
                body.CloseComponent();
            }

            if (!questionToEdit.FreeEntry)
            {
                // The correct option is picked from the current Choices and stored as the choice
                // text itself. deleteQuestionChoice clears it when that text is removed.
                body.OpenComponent<RowInputSelect<string, string>>(214);
                body.AddComponentParameter(215, "Label", "Correct option");
                body.AddComponentParameter(216, "Enabled", (bool?)!Disabled);
                body.AddComponentParameter(217, "Data", questionToEdit.Choices);
                body.AddComponentParameter(218, "data-style", "btn-highlight");
                body.AddComponentParameter(219, "Value", questionToEdit.CorrectChoice);
                body.AddComponentParameter(220, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => questionToEdit.CorrectChoice = value)));
                body.AddComponentParameter(221, "ValueExpression", (Expression<Func<string>>)(() => questionToEdit.CorrectChoice));
                body.CloseComponent();
                body.AddMarkupContent(222, "<hr>");

                body.OpenElement(223, "div");
                body.AddAttribute(224, "class", "form-group form-group-default required ");
                body.AddMarkupContent(225, "<label>Options</label>\r\n\t\t\t\t\t\r\n\t\t\t\t\t");

                body.OpenComponent<AutoRefreshingHxGrid<string>>(226);
                body.AddComponentParameter(227, "Hover", (bool?)true);
                // Reads questionToEdit.Choices directly, so additions, moves and deletions show on
                // the next render. Unlike the question grid, it sets no PageSize and uses the
                // non-paging provider.
                body.AddComponentParameter(228, "DataProvider", new GridDataProviderDelegate<string>(request => Grid.GetGridDataProvider2<string>(questionToEdit.Choices, request)));
                body.AddAttribute(229, "Columns", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<HxGridColumn<string>>(230);
                    columns.AddComponentParameter(231, "HeaderText", "Name");
                    columns.AddComponentParameter(232, "ItemTextSelector", new Func<string, string>(e => e));
                    columns.CloseComponent();
                    columns.AddMarkupContent(233, "\r\n\t\t\t\t\t\t\t");

                    columns.OpenComponent<HxGridColumn<string>>(234);
                    columns.AddAttribute(235, "ItemTemplate", (RenderFragment<string>)(itemValue => cell =>
                    {
                        cell.OpenComponent<HxButtonGroup>(236);
                        cell.AddComponentParameter(237, "CssClass", "float-right");
                        cell.AddAttribute(238, "ChildContent", (RenderFragment)(buttons =>
                        {
                            buttons.OpenComponent<HxButton>(239);
                            // Positions come from IndexOf on the text. When two choices share the
                            // same text, both rows use the first one's position for these buttons.
                            buttons.AddComponentParameter(240, "Enabled", (bool?)(questionToEdit.Choices.IndexOf(itemValue) > 0));
                            buttons.AddComponentParameter(241, "class", "btn-square btn btn-sm btn-primary");
                            buttons.AddComponentParameter(242, "Icon", BootstrapIcon.ChevronUp);
                            buttons.AddComponentParameter(243, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => Controls.Ext.MoveUp(questionToEdit.Choices, itemValue))));
                            buttons.CloseComponent();
                            buttons.AddMarkupContent(244, "\r\n\t\t\t\t\t\t\t\t\t\t");

                            buttons.OpenComponent<HxButton>(245);
                            buttons.AddComponentParameter(246, "Enabled", (bool?)(questionToEdit.Choices.IndexOf(itemValue) < questionToEdit.Choices.Count - 1 && questionToEdit.Choices.Count > 1));
                            buttons.AddComponentParameter(247, "class", "btn-square btn btn-sm btn-primary");
                            buttons.AddComponentParameter(248, "Icon", BootstrapIcon.ChevronDown);
                            buttons.AddComponentParameter(249, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => Controls.Ext.MoveDown(questionToEdit.Choices, itemValue))));
                            buttons.CloseComponent();
                            buttons.AddMarkupContent(250, "\r\n\t\t\t\t\t\t\t\t\t\t");

                            buttons.OpenComponent<HxButton>(251);
                            buttons.AddComponentParameter(252, "class", "btn-square btn btn-sm btn-danger");
                            buttons.AddComponentParameter(253, "Icon", BootstrapIcon.Trash3);
                            // A choice is deleted at once, with no confirmation, unlike a
                            // question.
                            buttons.AddComponentParameter(254, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => deleteQuestionChoice(itemValue))));
                            buttons.CloseComponent();
                        }));
                        cell.CloseComponent();
                    }));
                    columns.CloseComponent();
                }));
                body.CloseComponent();
                body.CloseElement();

                // Typed text only updates AddNewQuestionValue. Only the plus button commits it,
                // through AddNewItem.
                body.OpenComponent<HxInputText>(255);
                body.AddComponentParameter(256, "Label", "Add New");
                body.AddComponentParameter(257, "Value", AddNewQuestionValue);
                body.AddComponentParameter(258, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => AddNewQuestionValue = value)));
                body.AddComponentParameter(259, "ValueExpression", (Expression<Func<string>>)(() => AddNewQuestionValue));
                body.AddAttribute(260, "InputGroupEndTemplate", (RenderFragment)(end =>
                {
                    end.OpenComponent<HxButton>(261);
                    end.AddComponentParameter(262, "Color", (ThemeColor?)ThemeColor.Secondary);
                    end.AddComponentParameter(263, "Icon", BootstrapIcon.PlusLg);
                    end.AddComponentParameter(264, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(AddNewItem)));
                    end.CloseComponent();
                }));
                body.CloseComponent();
            }
        }

        /// <summary>
        /// Renders a true/false select for one boolean property. It uses eight sequence numbers,
        /// from sequence to sequence + 7, so callers leave that many free after the base. The
        /// setter becomes ValueChanged, and the expression tells the form's validation which field
        /// the select edits.
        /// </summary>
        private void AddYesNoSelect(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue, Expression<Func<bool>> valueExpression)
        {
            builder.OpenComponent<RowInputSelect<bool, bool>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Enabled", (bool?)!Disabled);
            builder.AddComponentParameter(sequence + 3, "Data", new[] { true, false });
            builder.AddComponentParameter(sequence + 4, "data-style", "btn-highlight");
            builder.AddComponentParameter(sequence + 5, "Value", value);
            builder.AddComponentParameter(sequence + 6, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.AddComponentParameter(sequence + 7, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders a number row for one numeric property, using six sequence numbers from sequence
        /// to sequence + 5. Callers name TValue explicitly, such as long? or float, so
        /// RowInputNumber is created for the property's exact type and nullability.
        /// </summary>
        private void AddNumberInput<TValue>(RenderTreeBuilder builder, int sequence, string label, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            builder.OpenComponent<RowInputNumber<TValue>>(sequence);
            builder.AddComponentParameter(sequence + 1, "Label", label);
            builder.AddComponentParameter(sequence + 2, "Enabled", (bool?)!Disabled);
            builder.AddComponentParameter(sequence + 3, "Value", value);
            builder.AddComponentParameter(sequence + 4, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.AddComponentParameter(sequence + 5, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
	}
}
