// Stand-in for Ljbc1994.Blazor.IntersectionObserver (not served by NuGet here): options of an observer; the client only passes null, so it has no members.
namespace Ljbc1994.Blazor.IntersectionObserver.API;

public class IntersectionObserverOptions
{
}
