/*
 * Small extension helpers: a yes/no wrapper over the Havit message box, and in-place reordering of
 * a list item by one position.
 */
using Havit.Blazor.Components.Web;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public static class Ext
{
    public static async Task<bool> ConfirmAsync(this IHxMessageBoxService messageBoxService,
        string title,
        string text,
        bool showCloseButton = true,
        MessageBoxButtons buttons = MessageBoxButtons.OkCancel,
        MessageBoxButtons okButton= MessageBoxButtons.Ok)
    {
        var result = await messageBoxService.ShowAsync(new()
        {
            Title = title,
            Text = text,
            Buttons = buttons,
            ShowCloseButton = showCloseButton
        });

        // Returns true only when the clicked button equals okButton. With the defaults, Ok gives
        // true and any other result gives false.
        return result == okButton;
    }

    public static void MoveUp<T>(this IList<T> list, T item)
    {
        int index = list.IndexOf(item);
        if (index == 0)
            return;
        list.Remove(item);
        // For [a, b, c], moving c up gives index 2. Removal leaves [a, b], and insertion at 1
        // gives [a, c, b].
        list.Insert(index - 1, item);
    }

    public static void MoveDown<T>(this IList<T> list, T item)
    {
        int index = list.IndexOf(item);
        if (index == list.Count - 1)
            return;
        list.Remove(item);
        list.Insert(index + 1, item);
    }
}
