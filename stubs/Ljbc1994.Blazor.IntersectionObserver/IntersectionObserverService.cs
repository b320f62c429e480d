// Stand-in for Ljbc1994.Blazor.IntersectionObserver (not served by NuGet here): starts observers through the library's JS module.
using Ljbc1994.Blazor.IntersectionObserver.API;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Ljbc1994.Blazor.IntersectionObserver;

internal sealed class IntersectionObserverService(IJSRuntime jsRuntime) : IIntersectionObserverService
{
    private Task<IJSObjectReference>? module;

    public async Task<IntersectionObserver> Observe(ElementReference element, Func<IList<IntersectionObserverEntry>, Task> onIntersectUpdate, IntersectionObserverOptions? options = null)
    {
        module ??= jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/Ljbc1994.Blazor.IntersectionObserver/intersection-observer.js").AsTask();
        var observer = new IntersectionObserver(onIntersectUpdate);
        await observer.Start(await module, element, options);
        return observer;
    }
}
