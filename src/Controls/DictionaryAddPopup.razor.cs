/*
 * A dialog that collects one key/value pair and returns it as its result. The caller sets
 * ExistingPair before showing it, to prefill the two fields or to clear them.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public partial class DictionaryAddPopup : HxDialogBase<KeyValuePair<string, string>>
{
    [Parameter]
    public string KeyDisplayName { get; set; }

    [Parameter]
    public string ValueDisplayName { get; set; }

    public string key { get; set; }

    public string value { get; set; }

    protected override void OnInitialized()
    {
        key = string.Empty;
        value = string.Empty;
    }

    [Parameter]
    public KeyValuePair<string, string>? ExistingPair
    {
        set
        {
            // Here value is the setter's argument and this.value is the text field, so a non-null
            // pair is copied into both fields.
            if (value != null)
            {
                this.key = value.Value.Key;
                this.value = value.Value.Value;
            }
            else
            {
                this.key = string.Empty;
                this.value = string.Empty;
            }
        }
    }

    private async Task ProcessClick()
    {
        var v = new KeyValuePair<string, string>(key, value);
        // The fields are cleared before hiding so the next opening starts empty.
        key = string.Empty;
        value = string.Empty;

        await HideAsync(v);
    }
}
