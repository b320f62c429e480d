/*
 * An input component for a list of entity references that switches between a display mode, which
 * renders the caller's DisplayContent, and an edit mode, which shows a table of assigned items and
 * a select-and-add row. Entering edit mode through HandleEdit loads the candidate entities once
 * through GetPossibleValues, resolves the current references against them, and builds the list of
 * candidates not yet assigned. Adding or deleting changes the bound list in place, recomputes the
 * remaining candidates, then raises ValueChanged and notifies the EditContext so validation sees
 * the change. HandleEdit must run before AddNewItem, because possibleValues is loaded only there.
 */
using GoLive.Saturn.Data.Abstractions;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    /// <summary>
    /// Inherits Value, CurrentValue, ValueChanged, EditContext and FieldIdentifier from InputBase;
    /// TItem must be an Entity with a public parameterless constructor.
    /// </summary>
    public class AssignmentContainer<TItem> : InputBase<List<Ref<TItem>>> where TItem : Entity, new()
    {
        /// <summary>
        /// When true, the Edit button, the per-row delete buttons and the Add row are not rendered.
        /// </summary>
        [Parameter]
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Invoked with the current list on every render while isDisplay is true.
        /// </summary>
        [Parameter]
        public RenderFragment<List<Ref<TItem>>> DisplayContent { get; set; }

        /// <summary>
        /// Called only on the first HandleEdit, and its result is cached for the life of the
        /// component.
        /// </summary>
        [Parameter]
        public Func<Task<List<TItem>>> GetPossibleValues { get; set; }

        /// <summary>
        /// The default returns the referenced item's text, or null when the reference or its Item
        /// is null.
        /// </summary>
        [Parameter]
        public Func<Ref<TItem>, string> TextExpression { get; set; } = (item) => item?.Item?.ToString();

        /// <summary>
        /// Starts true; HandleEdit flips it to false once the data is loaded, and the Close button
        /// flips it back.
        /// </summary>
        private bool isDisplay { get; set; } = true;

        /// <summary>
        /// Stays null until the first HandleEdit and is never reloaded after that.
        /// </summary>
        private List<TItem> possibleValues;

        /// <summary>
        /// Stays null before the first edit, and the option loop in the select checks for that.
        /// </summary>
        private List<DisplayItem> remainingItems { get; set; }
        /// <summary>
        /// Two-way bound to the select; the placeholder options carry an empty value, which the
        /// guard below treats as no choice.
        /// </summary>
        private string idToAdd { get; set; }

        private async Task AddNewItem()
        {
            // Skips the add when the user clicks Add while the "Select..." or "(None)" option is
            // still chosen.
            if (string.IsNullOrWhiteSpace(idToAdd))
            {
                return;
            }

            // The id comes from an option built from possibleValues, so the lookup finds that
            // entity, which is then stored in the list as a Ref<TItem>.
            Value.Add(possibleValues.FirstOrDefault(e => e.Id == idToAdd));

            RecalculateRemaining();

            // Clears the choice so the select goes back to its placeholder option on the next
            // render.
            idToAdd = string.Empty;


            await NotifyChanged();
        }
        private async Task NotifyChanged()
        {
            // Passes the same list instance that was just changed in place, then tells the
            // EditContext the field changed; that step is skipped when no form cascades an
            // EditContext.
            await ValueChanged.InvokeAsync(Value);
            EditContext?.NotifyFieldChanged(FieldIdentifier);
        }
        private void RecalculateRemaining()
        {
            // Each candidate is passed to TextExpression as a Ref<TItem>. Example: with candidates
            // A, B and C and a Value holding B, this yields A, B and C, and the next line removes
            // B, leaving A and C.
            remainingItems = possibleValues.Select(e => new DisplayItem { Id = e.Id, DisplayValue = TextExpression(e) }).ToList();
            remainingItems.RemoveAll(item => Value.Any(f => f.Id == item.Id));

            // A re-render is requested so the table and the select show the new list.
            this.StateHasChanged();
        }

        private async Task HandleAssignedDelete(Ref<TItem> itemValue)
        {
            // Removes the first entry equal to the reference of the clicked row.
            Value.Remove(itemValue);
            RecalculateRemaining();

            await NotifyChanged();
        }


        /// <summary>
        /// Sequence numbers are constants tied to source positions and repeat for each loop
        /// iteration, which lets the diff match frames across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {

            if (isDisplay)
            {
                //Display
 
                builder.AddContent(0, DisplayContent(this.Value)); 
            }
            else
            {
                //Edit

                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "form-group form-group-default required");

                builder.AddMarkupContent(3, "<label>&nbsp;</label>\r\n        ");

                //TABLE
                builder.OpenElement(4, "table");
                builder.AddAttribute(5, "class", "table table-hover table-condensed");
                builder.AddAttribute(6, "id", "basicTable");
                builder.AddMarkupContent(7, "<thead><tr class=\"table-secondary\"><th>ID</th>\r\n                <th>Name</th>\r\n                <th></th></tr></thead>\r\n            ");

                builder.OpenElement(8, "tbody");

                // OnParametersSetAsync replaces a null Value, so this loop always has a list.
                foreach (var itemValue in Value)
                {
                    builder.OpenElement(9, "tr");
                    builder.OpenElement(10, "td");
                    builder.AddContent(11, itemValue.Id);
                    builder.CloseElement();
                    builder.AddContent(12, "\r\n                    ");
                    builder.OpenElement(13, "td");
                    builder.AddContent(14, TextExpression(itemValue));
                    builder.CloseElement();
                    builder.AddContent(15, "\r\n                    ");
                    builder.OpenElement(16, "td");

                    if (!IsReadOnly)
                    {
                        builder.OpenElement(17, "div");
                        builder.AddAttribute(18, "class", "btn-group float-end");

                        builder.OpenElement(19, "button");
                        builder.AddAttribute(20, "type", "button");
                        builder.AddAttribute(21, "class", "btn btn-sm btn-icon btn-square btn-outline-danger");
                        // Each iteration has its own itemValue, so each button deletes its own
                        // row.
                        builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleAssignedDelete(itemValue)));

                        builder.AddMarkupContent(23, "<i class=\"fa fa-trash\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                //ENDTABLE

                if (!IsReadOnly)
                {
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "form-row");

                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "col-md-4 mb-3");

                    builder.AddMarkupContent(28, "<label>Add</label>\r\n                ");

                    //Add new
                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "input-group");

                    builder.OpenComponent<InputSelect<string>>(31);
                    builder.AddAttribute(32, "class", "form-select");
                    builder.AddAttribute(33, "Value", idToAdd);
                    // ValueChanged writes the chosen option into idToAdd, and ValueExpression
                    // gives InputSelect a field identifier for that property.
                    builder.AddAttribute(34, "ValueChanged", EventCallback.Factory.CreateInferred(this, __value => idToAdd = __value, idToAdd));
                    builder.AddAttribute(35, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => idToAdd));
                    builder.AddAttribute(36, "ChildContent", (RenderFragment)((__builder2) => {
                        // Shows "(None)" when there are no candidates or all of them are assigned,
                        // and "Select..." otherwise. When remainingItems is null, the
                        // null-conditional comparison is false, which selects "Select...".
                        if (possibleValues.Count == 0 || remainingItems?.Count == 0)
                        {

                            __builder2.AddMarkupContent(37, "<option value>(None)</option>");
                        }
                        else
                        {
                            __builder2.AddMarkupContent(38, "<option value>Select...</option>");
                        }

                        if (remainingItems != null)
                        {
                            foreach (var item in remainingItems)
                            {
                                __builder2.OpenElement(39, "option");
                                __builder2.AddAttribute(40, "value", item.Id);
                                __builder2.AddContent(41, item.DisplayValue);
                                __builder2.CloseElement();
                            }
                        }
                        ;
                    }));
                    builder.CloseComponent();
                    builder.AddMarkupContent(42, "\r\n\r\n\t\t\t\t\t");

                    builder.OpenElement(43, "div");
                    builder.AddAttribute(44, "class", "input-group-append");
                    builder.OpenElement(45, "button");
                    builder.AddAttribute(46, "class", "btn btn-secondary");
                    builder.AddAttribute(47, "type", "button");
                    // AddNewItem reads the value that the select last wrote into idToAdd.
                    builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewItem));

                    builder.AddContent(49, "Add");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }



            //Action Buttons
            if (!IsReadOnly & isDisplay)
            {
                // The Edit button appears only in display mode when editing is allowed; the
                // non-short-circuit & gives the same result as && for these bools.
                builder.OpenElement(50, "button");
                builder.AddAttribute(51, "type", "button");
                builder.AddAttribute(52, "class", "btn btn-secondary btn-sm btn-square float-end");
                builder.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleEdit));

                builder.AddMarkupContent(54, "\r\n\t\tEdit\r\n\t");
                builder.CloseElement();
            }
            else if (!isDisplay)
            {
                builder.OpenElement(55, "button");
                builder.AddAttribute(56, "type", "button");
                builder.AddAttribute(57, "class", "btn btn-outline-secondary");
                // Close only returns to display mode, because each add or delete has already
                // raised ValueChanged.
                builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isDisplay = !isDisplay));

                builder.AddMarkupContent(59, "\r\n\t\tClose\r\n\t");
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Runs from the Edit button. It loads and caches the candidates, makes sure a list exists,
        /// resolves existing references through Populate with the loaded entities, computes the
        /// remaining options, and only then switches to edit mode.
        /// </summary>
        private async Task HandleEdit()
        {
            if (possibleValues == null)
            {
                possibleValues = await GetPossibleValues();
            }


            if (Value == null)
            {
                // Setting CurrentValue rather than Value goes through InputBase, which raises
                // ValueChanged and notifies the EditContext when the value differs.
                CurrentValue = new List<Ref<TItem>>();
            }
            else
            {
                await Value.Populate(possibleValues);
            }


            RecalculateRemaining();

            // The Edit button only renders while isDisplay is true, so this toggle enters edit
            // mode.
            isDisplay = !isDisplay;
        }

        /// <summary>
        /// Replaces a null bound list with an empty one on every parameter update, so rendering
        /// never sees null. Assigning Value directly raises no ValueChanged.
        /// </summary>
        protected override Task OnParametersSetAsync()
        {
            if (Value == null)
            {
                Value = new List<Ref<TItem>>();
            }

            return Task.CompletedTask;
        }
        /// <summary>
        /// Holds an id and display text pair for each option in the select.
        /// </summary>
        public class DisplayItem
        {
            public string Id { get; set; }
            public string DisplayValue { get; set; }
        }

        /// <summary>
        /// Parses JSON array text into the list. Any exception makes it return false with the
        /// exception text as the message. The input "null" returns true with a null result.
        /// </summary>
        protected override bool TryParseValueFromString(string value, out List<Ref<TItem>> result, out string validationErrorMessage)
        {
            var isSuccess = false;
            try
            {
                result = System.Text.Json.JsonSerializer.Deserialize<List<Ref<TItem>>>(value);
                isSuccess = true;
                validationErrorMessage = null;
            }
            catch (Exception e)
            {
                validationErrorMessage = $"An error occured. {e.ToString()}";
                result = default;
            }
            return isSuccess;
        }
    }
}
