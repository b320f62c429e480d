/*
 * A submit button that is disabled until the cascaded EditContext validates, and is always enabled
 * when no EditContext cascades. It subscribes to validation-state changes on initialization and
 * unsubscribes in Dispose. Unmatched attributes are passed through to the button.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    public class ConditionalSubmitButton : ComponentBase, IDisposable
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [CascadingParameter]
        public EditContext EditContext { get; set; }
        [Parameter(CaptureUnmatchedValues = true)]
        public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }
        /// <summary>
        /// Starts false, so inside a form the button stays disabled until the first
        /// validation-state change.
        /// </summary>
        private bool isValid;

        protected override async Task OnInitializedAsync()
        {
            if (EditContext is not null)
            {
                EditContext.OnValidationStateChanged += EditContextOnOnValidationStateChanged;
            }
            else
            {
                isValid = true;
            }

            // A re-render is requested so the initial enabled state is shown.
            StateHasChanged();
        }

        /// <summary>
        /// Calling Validate here runs every validator for the whole form on each validation state
        /// change, not just reading the current result. Validate raises this event again, so the
        /// handler is off while it runs.
        /// </summary>
        private void EditContextOnOnValidationStateChanged(object? sender, ValidationStateChangedEventArgs e)
        {
            EditContext.OnValidationStateChanged -= EditContextOnOnValidationStateChanged;
            isValid = EditContext.Validate();
            EditContext.OnValidationStateChanged += EditContextOnOnValidationStateChanged;
            StateHasChanged();
        }

        /// <summary>
        /// Removes the handler so the EditContext no longer calls into this component once it is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            if (EditContext is not null)
            {
                EditContext.OnValidationStateChanged -= EditContextOnOnValidationStateChanged;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "submit");
            // Blazor omits the disabled attribute when the value is false.
            builder.AddAttribute(2, "disabled", !isValid);
            builder.AddMultipleAttributes(3, AdditionalAttributes);
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }
}
