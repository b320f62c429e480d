// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): a logger that writes to the browser console.
using Microsoft.Extensions.Logging;

namespace GoLive.Blazor.Controls;

public class ConsoleLogger
{
    public LogLevel MinimumLoggingLevel { get; set; } = LogLevel.Information;

    public void LogWarning(string message) => Write(LogLevel.Warning, message);

    public void LogError(string message) => Write(LogLevel.Error, message);

    private void Write(LogLevel level, string message)
    {
        if (level >= MinimumLoggingLevel)
        {
            Console.WriteLine($"{level}: {message}");
        }
    }
}
