/*
 * Base for single-item pages that choose add, edit or view mode from the URL and the Id route
 * parameter, and load the item through the derived loadItem. TrackChanges keeps a JSON snapshot of
 * the item, and on each form field change it recomputes the differences between the item and a
 * copy rebuilt from that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

using FENRADEX.MainWebsite.Web.Client.Controls;
using GoLive.AnyDiff;
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public abstract class EditablePageBase<T> : PageBase where T : new()
    {
    [Parameter]
    public string Id { get; set; }


    protected async Task DefaultUrlViewState()
    {
        // Example: /Admin/X/View/42 splits into /, Admin/, X/, View/ and 42, so the second-to-last
        // segment is View/ and the page opens read-only. The URI needs at least two segments for
        // this index.
        var segments = NavigationManager.ToAbsoluteUri(NavigationManager.Uri).Segments;
        // last part being without id
        if (segments[segments.Length - 2].ToLower() == "view/")
        {
            State = ViewState.View;
            await loadItem();
        }
        else if (!string.IsNullOrWhiteSpace(Id))
        {
            State = ViewState.Edit;
            await loadItem();
        }
        else
        {
            // Add mode loads nothing, so the loading flag is cleared here; the other branches
            // leave it to loadItem.
            IsLoading = false;
            State = ViewState.Add;
        }
    }

    protected abstract Task loadItem();

    protected Card Card { get; set; }
    protected EditForm editForm { get; set; }
    protected bool IsLoading { get; set; }

    /// <summary>
    /// Derived pages may override this; by default only view mode disables the form.
    /// </summary>
    protected virtual bool Disabled { get => State == ViewState.View; }
    protected ViewState State { get; set; }

    protected string itemPrevious { get; set; }


    protected T model = new();
    protected ICollection<Difference> differences { get; set; }
    /// <summary>
    /// Kept so the earlier handler can be removed before a new one is attached.
    /// </summary>
    private EventHandler<FieldChangedEventArgs>? fieldChangedHandler;

    /// <summary>
    /// Call this after the form has rendered, otherwise editForm is null and no changes are
    /// tracked. A later call replaces the handler of the one before.
    /// </summary>
    protected void TrackChanges(T item)
    {
        itemPrevious = JsonSerializer.Serialize(item);
        if (editForm != null && editForm.EditContext != null)
        {
            editForm.EditContext.OnFieldChanged -= fieldChangedHandler;
            fieldChangedHandler = (sender, args) =>
            {
                T? previous = JsonSerializer.Deserialize<T>(itemPrevious);
                // The closure holds the item passed to TrackChanges, so the diff uses that object
                // even if model is later replaced.
                differences = DiffEngine.Diff(item, previous);
                _ = UpdateUIAsync();
            };
            editForm.EditContext.OnFieldChanged += fieldChangedHandler;
        }
    }
}
}
