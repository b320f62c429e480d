// Stand-in for Havit.Blazor.Components.Web (not served by NuGet here).
namespace Havit.Blazor.Components.Web;

public abstract class IconBase
{
    /// <summary>The CSS class of the &lt;i&gt; element that shows the icon.</summary>
    internal abstract string CssClass { get; }
}
