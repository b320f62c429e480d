// Stand-in for Ljbc1994.Blazor.IntersectionObserver (not served by NuGet here): watches an element with the browser's IntersectionObserver and reports to .NET.
export function observe(element, dotNetObserver, options) {
    const observer = new IntersectionObserver(entries => {
        dotNetObserver.invokeMethodAsync("OnIntersectUpdate", entries.map(entry => ({ isIntersecting: entry.isIntersecting })));
    }, options ?? undefined);
    observer.observe(element);
    return observer;
}
