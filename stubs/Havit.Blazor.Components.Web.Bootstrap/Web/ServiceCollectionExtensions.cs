// Stand-in for Havit.Blazor.Components.Web (not served by NuGet here).
using Microsoft.Extensions.DependencyInjection;

namespace Havit.Blazor.Components.Web;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the message box service (shown by HxMessageBoxHost) and the messenger service
    /// (shown by HxMessenger). The messenger is a singleton because singletons take it.
    /// </summary>
    public static IServiceCollection AddHxServices(this IServiceCollection services)
    {
        services.AddScoped<IHxMessageBoxService, HxMessageBoxService>();
        services.AddSingleton<IHxMessengerService, HxMessengerService>();
        return services;
    }
}
