/*
 * Base for list pages that edit one item in place. ShowEdit, ShowView and AddNewItem choose the
 * item and whether the form is read-only. While TrackChanges is true, ShowEdit also snapshots the
 * item as JSON and hooks the form's field-change event, so each edit recomputes the differences
 * from that snapshot. Cancel clears the item and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

using FENRADEX.MainWebsite.Web.Client.Controls;
using GoLive.AnyDiff;
using Microsoft.AspNetCore.Components.Forms;

namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public abstract class EditableAIOPageBase<T> : FilteredPageBase where T : new()
    {
        public bool Disabled { get; set; }
        public T? CurrentEditingItem { get; set; }
        /// <summary>
        /// JSON snapshot taken in ShowEdit; each field change deserializes it into a fresh object
        /// to diff against.
        /// </summary>
        public string? CurrentEditingItemPrevious { get; set; }
        protected EditForm editForm { get; set; }
        protected ICollection<Difference> differences { get; set; }

        protected void ClearEditableItem()
        {
            CurrentEditingItem = default;
            CurrentEditingItemPrevious = null;
            differences = null;
            StateHasChanged();
        }

        protected async Task ShowEdit(T item)
        {
            Disabled = false;
            CurrentEditingItem = item;
            CurrentEditingItemPrevious = JsonSerializer.Serialize(item);
            StateHasChanged();

            if (TrackChanges)
            {
                // editForm is only set after the form renders, so the UI update is awaited before
                // the event is hooked.
                await UpdateUI();
                if (editForm != null && editForm.EditContext != null)
                {
                    // The handler is taken off first, so repeated ShowEdit calls on the same
                    // EditContext leave it attached once.
                    editForm.EditContext.OnFieldChanged -= EditContextOnOnFieldChanged;
                    editForm.EditContext.OnFieldChanged += EditContextOnOnFieldChanged;
                }
            }
        }


        protected void EditContextOnOnFieldChanged(object? sender, FieldChangedEventArgs e)
        {
            // A new copy is built on every change, so the differences always compare against the
            // state at ShowEdit time, not the state after the previous change.
            T? previous = JsonSerializer.Deserialize<T>(CurrentEditingItemPrevious);
            differences = DiffEngine.Diff(CurrentEditingItem, previous);
            _ = UpdateUIAsync();
        }

        /// <summary>
        /// Read-only display: no snapshot is taken and no handler is attached here.
        /// </summary>
        protected void ShowView(T item)
        {
            Disabled = true;
            CurrentEditingItem = item;
            StateHasChanged();
        }

        protected async Task AddNewItem()
        {
            Disabled = false;
            CurrentEditingItem = new();
            CurrentEditingItemPrevious = null;
            await UpdateUI();
        }
        protected void Cancel()
        {
            ClearEditableItem();
            // The reload is started but not awaited, so Cancel returns before the list has been
            // fetched again.
            _ = loadData();

        }

        protected bool TrackChanges { get; set; } = true;
    }
}
