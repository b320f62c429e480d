// Stand-in for Ljbc1994.Blazor.IntersectionObserver (not served by NuGet here): one change reported by the browser's IntersectionObserver.
namespace Ljbc1994.Blazor.IntersectionObserver.API;

public class IntersectionObserverEntry
{
    public bool IsIntersecting { get; set; }
}
