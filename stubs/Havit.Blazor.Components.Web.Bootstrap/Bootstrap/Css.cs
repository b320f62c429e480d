// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
namespace Havit.Blazor.Components.Web.Bootstrap;

internal static class Css
{
    /// <summary>Joins the non-empty class names with spaces; null when none is left.</summary>
    public static string? Join(params string?[] classes)
    {
        var joined = string.Join(" ", classes.Where(c => !string.IsNullOrWhiteSpace(c)));
        return joined.Length == 0 ? null : joined;
    }

    /// <summary>The Bootstrap name of a theme color, e.g. "primary".</summary>
    public static string Name(this ThemeColor color) => color.ToString().ToLowerInvariant();
}
