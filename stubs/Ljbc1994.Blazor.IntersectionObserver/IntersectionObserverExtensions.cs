// Stand-in for Ljbc1994.Blazor.IntersectionObserver (not served by NuGet here): registers the observer service.
using Microsoft.Extensions.DependencyInjection;

namespace Ljbc1994.Blazor.IntersectionObserver;

public static class IntersectionObserverExtensions
{
    public static IServiceCollection AddIntersectionObserver(this IServiceCollection services)
    {
        return services.AddScoped<IIntersectionObserverService, IntersectionObserverService>();
    }
}
