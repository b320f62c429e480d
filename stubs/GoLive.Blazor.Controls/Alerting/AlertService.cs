// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): passes alert messages to the component that shows them.
using Microsoft.AspNetCore.Components;

namespace GoLive.Blazor.Controls.Alerting;

public class AlertService
{
    // Set by the component that shows the alerts.
    public EventCallback<AlertItem> OnShow { get; set; }

    public void ShowAlert(AlertMessage item, bool autoHide = true, int autohideTime = 5)
    {
        _ = OnShow.InvokeAsync(new AlertItem(item, autoHide, autohideTime));
    }

    public class AlertItem(AlertMessage item, bool autoHide, int autohideTime)
    {
        public AlertMessage Item { get; } = item;

        public bool AutoHide { get; } = autoHide;

        // In seconds.
        public int AutohideTime { get; } = autohideTime;
    }
}
