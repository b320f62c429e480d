// Stand-in for Ljbc1994.Blazor.IntersectionObserver (not served by NuGet here): starts observers on elements.
using Ljbc1994.Blazor.IntersectionObserver.API;
using Microsoft.AspNetCore.Components;

namespace Ljbc1994.Blazor.IntersectionObserver;

public interface IIntersectionObserverService
{
    Task<IntersectionObserver> Observe(ElementReference element, Func<IList<IntersectionObserverEntry>, Task> onIntersectUpdate, IntersectionObserverOptions? options = null);
}
