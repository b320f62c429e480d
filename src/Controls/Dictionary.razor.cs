/*
 * Edits a list of string key/value pairs as a form input. Adding and editing open a
 * DictionaryAddPopup dialog and wait for its result, while deleting acts at once. Each change
 * alters the bound list in place, then goes through NotifyValueChanged so the component rerenders
 * and the edit context sees the field change.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.AspNetCore.Components.Web;
using Humanizer;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public partial class Dictionary : InputBase<List<KeyValuePair<string, string>>>
{
    [Parameter]
    public string KeyDisplayName { get; set; }

    [Parameter]
    public string ValueDisplayName { get; set; }

    private DictionaryAddPopup addPopup;

    public async Task EditItem(KeyValuePair<string, string> item)
    {
        // IndexOf compares pairs by both key and value, so when there are duplicates only the
        // first match is replaced.
        int index = Value.IndexOf(item);
        // Set before showing so the dialog opens prefilled, and cleared afterwards so a later add
        // starts blank.
        addPopup.ExistingPair = item;

        var result = await addPopup.ShowAsync();
        if (result.Successful)
        {
            Value[index] = result.Value;
            NotifyValueChanged();
        }


        addPopup.ExistingPair = null;
    }

    public void DeleteItem(KeyValuePair<string, string> item)
    {
        Value.Remove(item);
        NotifyValueChanged();
    }

    void NotifyValueChanged()
    {
        // The same list reference is assigned back, since the list was changed in place.
        this.CurrentValue = this.Value;
        this.StateHasChanged();
        EditContext.NotifyFieldChanged(this.FieldIdentifier);
    }

    protected override bool TryParseValueFromString(string value, out List<KeyValuePair<string, string>> result, out string validationErrorMessage)
    {
        // No text parsing happens here: the current list is returned and always accepted.
        result = this.Value;
        validationErrorMessage = null;
        return true;
    }

    /// <summary>
    /// Like edit and delete, adding notifies the edit context.
    /// </summary>
    private async Task HandleAddNewItem(MouseEventArgs obj)
    {
        addPopup.ExistingPair = null;
        var r = await addPopup.ShowAsync();
        if (r.Successful)
        {
            Value.Add(r.Value);
            NotifyValueChanged();
        }
    }
}
