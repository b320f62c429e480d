// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): one message for the alert banner.
namespace GoLive.Blazor.Controls.Alerting;

public class AlertMessage
{
    public string? Title { get; set; }

    public string? Description { get; set; }

    // A CSS class such as "alert-success".
    public string? Level { get; set; }
}
