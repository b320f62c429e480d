// Stand-in for Ljbc1994.Blazor.IntersectionObserver (not served by NuGet here): one browser IntersectionObserver watching one element.
using Ljbc1994.Blazor.IntersectionObserver.API;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Ljbc1994.Blazor.IntersectionObserver;

public class IntersectionObserver
{
    private readonly Func<IList<IntersectionObserverEntry>, Task> onIntersectUpdate;
    private DotNetObjectReference<IntersectionObserver>? dotNetReference;
    private IJSObjectReference? browserObserver;

    internal IntersectionObserver(Func<IList<IntersectionObserverEntry>, Task> onIntersectUpdate)
    {
        this.onIntersectUpdate = onIntersectUpdate;
    }

    internal async Task Start(IJSObjectReference module, ElementReference element, IntersectionObserverOptions? options)
    {
        dotNetReference = DotNetObjectReference.Create(this);
        browserObserver = await module.InvokeAsync<IJSObjectReference>("observe", element, dotNetReference, options);
    }

    // Called from intersection-observer.js whenever the element's visibility changes.
    [JSInvokable]
    public Task OnIntersectUpdate(IList<IntersectionObserverEntry> entries) => onIntersectUpdate(entries);

    public async Task Disconnect()
    {
        if (browserObserver is not null)
        {
            await browserObserver.InvokeVoidAsync("disconnect");
        }
    }

    public async Task Dispose()
    {
        await Disconnect();
        if (browserObserver is not null)
        {
            await browserObserver.DisposeAsync();
            browserObserver = null;
        }
        dotNetReference?.Dispose();
    }
}
