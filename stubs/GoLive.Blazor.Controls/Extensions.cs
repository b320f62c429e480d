// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): reads values from the current address's query string.
using System.Globalization;
using System.Web;
using Microsoft.AspNetCore.Components;

namespace GoLive.Blazor.Controls;

public static class Extensions
{
    public static bool TryGetQueryString<T>(this NavigationManager navigationManager, string key, out T value)
    {
        var query = HttpUtility.ParseQueryString(new Uri(navigationManager.Uri).Query);
        var text = query[key];
        if (text is null)
        {
            value = default!;
            return false;
        }

        value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        return true;
    }
}
