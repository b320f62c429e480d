/*
 * Sets up the WebAssembly client. It builds the host and registers configuration, a console
 * logger, UI component services, one shared HttpClient with a retry policy, the API client and the
 * authentication services, then runs the app. Every registration happens before Build, because the
 * service collection cannot change afterward.
 */
using Blazored.LocalStorage;
using GoLive.Blazor.Controls;

using FENRADEX.MainWebsite.Web.Client.Json.Appsettings;
using FENRADEX.MainWebsite.Web.Client.Services.Authentication;

using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;

using Ljbc1994.Blazor.IntersectionObserver;

using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Logging;

using Polly;
using Polly.Contrib.WaitAndRetry;
using Polly.Extensions.Http;

namespace FENRADEX.MainWebsite.Web.Client;

public partial class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);

        builder.Services.AddIntersectionObserver();

        // Clearing the default providers drops the built-in logging output. ConfigureLogging
        // registers a ConsoleLogger instance as a service instead.
        builder.Logging.ClearProviders();

        // FromConfig runs here at startup, and the single resulting object is shared by every
        // consumer.
        builder.Services.AddSingleton(Appsetting.FromConfig(builder.Configuration));

        ConfigureLogging(builder);

        builder.Services.AddHxServices();

        builder.Services.AddSingleton(sp =>
        {

            // HandleTransientHttpError covers HttpRequestException, 5xx and 408 responses. With 4
            // retries, a request makes up to 5 attempts, with jittered delays whose first median
            // is 5 seconds.
            var retryPolicy = HttpPolicyExtensions
                .HandleTransientHttpError()
                .WaitAndRetryAsync(Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromSeconds(5), retryCount: 4));

            var httpClient =
                new HttpClient(new PolicyHttpMessageHandler(retryPolicy) { InnerHandler = new HttpClientHandler() });

            // Relative request URIs resolve against the app's base address.
            httpClient.BaseAddress = new Uri(builder.HostEnvironment.BaseAddress);

            return httpClient;
        });

        builder.Services.AddSingleton<ApiClient>();

        ConfigureServices(builder.Services);
        
        await builder.Build().RunAsync();
    }

    private static void ConfigureLogging(WebAssemblyHostBuilder builder)
    {
        var logLevel = builder.Configuration["MinimumLoggingLevel"];

        var logger = new ConsoleLogger();

        // The setting must be a number: "3" casts to LogLevel.Warning, while "Warning" fails
        // TryParse and leaves the logger's default level in place.
        if (logLevel != null && int.TryParse(logLevel, out int logLevelInt))
        {
            logger.MinimumLoggingLevel = (Microsoft.Extensions.Logging.LogLevel)logLevelInt;
        }

        builder.Services.AddSingleton(logger);
    }

    private static void ConfigureServices(IServiceCollection services)
    {
        services.AddBootstrapBlazor();
        services.AddBlazoredLocalStorage();
        services.AddAuthorizationCore();
        services.AddSingleton<GoLive.Blazor.Controls.Alerting.AlertService>();
        services.AddSingleton<GoLive.Blazor.Controls.Breadcrumb.BreadcrumbService>();
        services.AddSingleton<Services.ClipboardService>();
        // One instance serves both, so Login's state change reaches the cascading authentication state.
        services.AddScoped<JWTAuthenticationProvider>();
        // In WebAssembly, one scope lasts for the life of the app, so this scoped instance
        // effectively lives as long as the page.
        services.AddScoped<MixedAuthenticationProvider>();
        services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<MixedAuthenticationProvider>());
        services.AddScoped<ILoginService>(sp => sp.GetRequiredService<MixedAuthenticationProvider>());
    }
}
