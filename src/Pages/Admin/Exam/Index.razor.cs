/*
 * Renders an admin page, open only to the Recruitment role, that lists exams in a paged and
 * filterable grid and lets the user add, view, edit or delete an exam, or generate questions for
 * one. On start the page calls loadState and then loadData. loadData fetches one page of exams
 * into items and asks the grid to re-read it. The grid's data provider only hands back whatever
 * items holds at that moment. Generating questions runs from an options dialog to the exam API,
 * and the returned questions are stored in generatedQuestions and shown in a second modal. The
 * page keeps references, captured during rendering, to the card, grid and both modals so its
 * handlers can reach them later.
 */
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using GoLive.AnyDiff;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using FENRADEX.MainWebsite.Web.Client.Services;
using Index = FENRADEX.MainWebsite.Web.Client.Pages.Admin.Exam.Index;
using FENRADEX.MainWebsite.Web.Shared;
using Havit.Blazor.Components.Web;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Exam
{
    [Authorize(Roles = "Recruitment")]
    [Route("/Admin/Exam")]
    public class Index : FilteredPageBase<Rhodius.Domain.Exam>
    {
        /// <summary>
        /// Holds the current page of exams from the API, and is null until the first loadData
        /// finishes; the card body, the pager and the grid data all depend on it.
        /// </summary>
        private PagedResponse<Rhodius.Domain.Exam> items;
        private Controls.Card Card { get; set; }
        /// <summary>
        /// Set by a reference capture during rendering, so it stays null until the page has
        /// rendered once.
        /// </summary>
        private GenerateQuestions? generateQuestionsModal { get; set; }
        private HxModal? generateQuestionsResultsModal { get; set; }
        /// <summary>
        /// Holds the last generation result; the results modal reads it again every time its body
        /// renders.
        /// </summary>
        private ExamAttemptInput? generatedQuestions { get; set; }

        /// <summary>
        /// Sequence numbers are fixed per call site and rise through the method; Blazor's diff
        /// matches frames by them, so loops reuse the same numbers on each pass.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Controls.Card>(0);
            builder.AddComponentParameter(1, "Title", "Exams");
            // Hides the body until the first fetch has filled items, so neither grid nor pager
            // shows an empty state too early.
            builder.AddComponentParameter(2, "BodyVisibilityCondition", new Func<bool>(() => items != null));
            builder.AddAttribute(3, "RightContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenElement(4, "div");
                toolbar.AddAttribute(5, "class", "input-group input-group-sm");

                toolbar.OpenComponent<DebounceTextBox>(6);
                // The callback only assigns FilterText; it does not call loadData itself.
                toolbar.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, s => FilterText = s));
                toolbar.AddComponentParameter(8, "Value", FilterText);
                toolbar.AddComponentParameter(9, "class", "form-control form-control-sm pull-right");
                toolbar.AddComponentParameter(10, "placeholder", "Search");
                toolbar.AddComponentParameter(11, "aria-controls", "order-listing");
                toolbar.CloseComponent();

                toolbar.OpenElement(13, "button");
                toolbar.AddAttribute(14, "type", "button");
                toolbar.AddAttribute(15, "class", "input-group-text btn btn-primary btn-sm");
                toolbar.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PageRoutes.Admin_Exam_Add(NavigationManager, false, false)));
                toolbar.AddAttribute(17, "title", "Add New");
                toolbar.AddMarkupContent(18, "<i class=\"fa fa-plus\"></i>");
                toolbar.CloseElement();

                toolbar.OpenElement(20, "button");
                toolbar.AddAttribute(21, "type", "button");
                toolbar.AddAttribute(22, "class", "btn btn-outline-secondary btn-sm");
                // Refetches the current page with the current filter and page size through
                // loadData.
                toolbar.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await loadData()));
                toolbar.AddAttribute(24, "title", "Refresh Data");
                toolbar.AddMarkupContent(25, "<i class=\"fa fa-refresh\"></i>");
                toolbar.CloseElement();

                toolbar.CloseElement();
            }));
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(body =>
            {
                body.OpenElement(27, "div");
                body.OpenComponent<HxGrid<Rhodius.Domain.Exam>>(28);
                body.AddComponentParameter(29, "Hover", (bool?)true);
                // The provider ignores the grid's request and returns the page already held in
                // items. Paging happens through the Pager and the API, so after items changes the
                // grid must be refreshed.
                body.AddComponentParameter(30, "DataProvider", new GridDataProviderDelegate<Rhodius.Domain.Exam>(_ => Task.FromResult(this.GetGridDataProvider<Rhodius.Domain.Exam>(items))));
                body.AddAttribute(31, "Columns", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<HxGridColumn<Rhodius.Domain.Exam>>(32);
                    columns.AddComponentParameter(33, "HeaderText", "Name");
                    columns.AddComponentParameter(34, "ItemTextSelector", new Func<Rhodius.Domain.Exam, string>(e => e.Name));
                    columns.CloseComponent();

                    columns.OpenComponent<HxGridColumn<Rhodius.Domain.Exam>>(36);
                    columns.AddComponentParameter(37, "HeaderText", "Version");
                    // A null Version gives null text, which leaves the cell empty.
                    columns.AddComponentParameter(38, "ItemTextSelector", new Func<Rhodius.Domain.Exam, string>(e => e.Version?.ToString()));
                    columns.CloseComponent();

                    columns.OpenComponent<HxGridColumn<Rhodius.Domain.Exam>>(40);
                    columns.AddComponentParameter(41, "HeaderText", "Questions");
                    // Questions is read without a null check, so each exam returned by the API
                    // needs a non-null Questions collection.
                    columns.AddComponentParameter(42, "ItemTextSelector", new Func<Rhodius.Domain.Exam, string>(e => e.Questions.Count.ToString()));
                    columns.CloseComponent();

                    columns.OpenComponent<HxGridColumn<Rhodius.Domain.Exam>>(44);
                    columns.AddComponentParameter(45, "ItemTemplate", (RenderFragment<Rhodius.Domain.Exam>)(item => actions =>
                    {
                        actions.OpenComponent<HxButtonGroup>(46);
                        actions.AddComponentParameter(47, "CssClass", "float-right");
                        actions.AddAttribute(48, "ChildContent", (RenderFragment)(buttons =>
                        {
                            buttons.OpenComponent<HxButton>(49);
                            buttons.AddComponentParameter(50, "Color", (ThemeColor?)ThemeColor.Secondary);
                            buttons.AddComponentParameter(51, "Outline", (bool?)true);
                            // Each row's lambdas capture that row's item, so every button acts on
                            // its own exam.
                            buttons.AddComponentParameter(52, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await HandleGenerateQuestions(item)));
                            buttons.AddComponentParameter(53, "Size", (ButtonSize?)ButtonSize.Small);
                            buttons.AddAttribute(54, "ChildContent", (RenderFragment)(label => label.AddContent(55, "Generate Questions")));
                            buttons.CloseComponent();

                            buttons.OpenComponent<HxButton>(57);
                            buttons.AddComponentParameter(58, "Icon", BootstrapIcon.EyeFill);
                            buttons.AddComponentParameter(59, "CssClass", "btn-primary");
                            buttons.AddComponentParameter(60, "Size", (ButtonSize?)ButtonSize.Small);
                            buttons.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PageRoutes.Admin_Exam_View(NavigationManager, item.Id, false, false)));
                            buttons.AddComponentParameter(62, "Tooltip", "View");
                            buttons.CloseComponent();

                            buttons.OpenComponent<HxButton>(64);
                            buttons.AddComponentParameter(65, "Icon", BootstrapIcon.Pencil);
                            buttons.AddComponentParameter(66, "CssClass", "btn-warning");
                            buttons.AddComponentParameter(67, "Size", (ButtonSize?)ButtonSize.Small);
                            buttons.AddComponentParameter(68, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PageRoutes.Admin_Exam_Edit(NavigationManager, item.Id, false, false)));
                            buttons.AddComponentParameter(69, "Tooltip", "Edit");
                            buttons.CloseComponent();

                            buttons.OpenComponent<HxButton>(71);
                            buttons.AddComponentParameter(72, "Icon", BootstrapIcon.Trash3);
                            buttons.AddComponentParameter(73, "CssClass", "btn-danger");
                            buttons.AddComponentParameter(74, "Size", (ButtonSize?)ButtonSize.Small);
                            // Deletion always passes through the confirmation in handleDelete
                            // first.
                            buttons.AddComponentParameter(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async (MouseEventArgs _) => await handleDelete(item)));
                            buttons.AddComponentParameter(76, "Tooltip", "Delete");
                            buttons.CloseComponent();
                        }));
                        actions.CloseComponent();
                    }));
                    columns.CloseComponent();
                }));
                // Keeps the grid so loadData can call RefreshDataAsync; Grid is null before the
                // first render, which loadData checks for.
                body.AddComponentReferenceCapture(77, value => Grid = (HxGrid<Rhodius.Domain.Exam>)value);
                body.CloseComponent();
                body.CloseElement();

                // The pager appears only once a paged response exists, and it receives the whole
                // response to work out its page links.
                if (items != null)
                {
                    body.OpenComponent<Controls.Pager>(78);
                    body.AddComponentParameter(79, "Result", items);
                    // Changing the page only assigns CurrentPage and returns a task that has
                    // already completed.
                    body.AddComponentParameter(80, "PageChanged", EventCallback.Factory.Create<int>(this, (int i) => Task.FromResult(CurrentPage = i)));
                    body.AddComponentParameter(81, "NumberToShow", 5);
                    body.CloseComponent();
                }
            }));
            builder.AddComponentReferenceCapture(82, value => Card = (Controls.Card)value);
            builder.CloseComponent();

            // The options dialog takes no parameters; only its reference is kept, so
            // HandleGenerateQuestions can open it and await its result.
            builder.OpenComponent<GenerateQuestions>(84);
            builder.AddComponentReferenceCapture(85, value => generateQuestionsModal = (GenerateQuestions)value);
            builder.CloseComponent();

            builder.OpenComponent<HxModal>(87);
            builder.AddComponentParameter(88, "Title", "Generated Questions");
            builder.AddComponentParameter(89, "Size", (ModalSize?)ModalSize.Large);
            builder.AddComponentParameter(90, "Scrollable", (bool?)true);
            // With no header close button, the footer's Close button is the visible way to dismiss
            // the results.
            builder.AddComponentParameter(91, "ShowCloseButton", (bool?)false);
            builder.AddAttribute(92, "BodyTemplate", (RenderFragment)(modalBody =>
            {
                // A null result or one with no answers renders an empty body.
                if (generatedQuestions != null && generatedQuestions.Answers?.Count > 0)
                {
                    foreach (var answer in generatedQuestions.Answers)
                    {
                        modalBody.OpenElement(93, "div");
                        modalBody.OpenElement(94, "h5");
                        // The text is HTML-encoded first and only then gets its newlines turned
                        // into breaks, so tags appear as literal characters while line breaks
                        // still render. For example, "a<b\nc" becomes "a&lt;b<br />\nc".
                        modalBody.AddContent(95, (MarkupString)WebUtility.HtmlEncode(answer.Text).Replace("\n", "<br />\n"));
                        modalBody.CloseElement();
                        modalBody.OpenElement(97, "ul");
                        foreach (var choice in answer.Choices)
                        {
                            modalBody.OpenElement(98, "li");
                            // Choices go in as plain content, which Blazor encodes itself.
                            modalBody.AddContent(99, choice);
                            modalBody.CloseElement();
                        }
                        modalBody.CloseElement();
                        modalBody.CloseElement();
                    }
                }
            }));
            builder.AddAttribute(100, "FooterTemplate", (RenderFragment)(footer =>
            {
                footer.OpenComponent<HxButton>(101);
                footer.AddComponentParameter(102, "Text", "Close");
                // Hiding the modal leaves generatedQuestions set until the next generation
                // replaces it.
                footer.AddComponentParameter(103, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => generateQuestionsResultsModal.HideAsync()));
                footer.AddComponentParameter(104, "Color", (ThemeColor?)ThemeColor.Primary);
                footer.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(105, value => generateQuestionsResultsModal = (HxModal)value);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // loadState runs before the first fetch, so loadData uses the page, filter and size
            // that loadState leaves in place.
            await loadState();
            await loadData();
        }

        /// <summary>
        /// setState runs first, and then one page is fetched using CurrentPage, FilterText and
        /// PageSize. On the first call from OnInitializedAsync the grid has not rendered yet, so
        /// the refresh is skipped. StateHasChanged then re-renders the card body and the pager
        /// against the new items.
        /// </summary>
        public override async Task loadData()
        {
            await setState();
            items = await Api.Exam.GetPaged(CurrentPage, FilterText, PageSize);
            if (Grid != null)
            {
                await Grid.RefreshDataAsync();
            }
            StateHasChanged();
        }

        private async Task handleDelete(Rhodius.Domain.Exam context)
        {
            // The prompt names the exam, and if the user cancels, nothing is changed.
            var confirmed = await MessageBox.ConfirmAsync("Confirm", $"Are you sure you want to delete {context.Name}?");
            if (confirmed)
            {
                // After the delete, the alert is shown and the current page is fetched again, so
                // the removed exam drops out of the grid and the pager counts.
                await Api.Exam.Delete(context.Id);
                ShowAlert(AlertSuccess, "Item Removed");
                await loadData();
            }
        }

        private async Task HandleGenerateQuestions(Rhodius.Domain.Exam item)
        {
            // The await ends only when the options dialog closes; a result that is not successful
            // leaves the page as it was.
            var result = await generateQuestionsModal.ShowAsync();
            if (result.Successful)
            {
                // Generating the questions uses the options returned by the dialog for this exam's
                // Id.
                // Set the questions and re-render before showing the dialog. Otherwise its body
                // would render with the previous result or with nothing.
                generatedQuestions = await Api.Exam.GenerateExamQuestions(item.Id, result.Value);
                StateHasChanged();
                await generateQuestionsResultsModal.ShowAsync();
            }
        }
    }
}
