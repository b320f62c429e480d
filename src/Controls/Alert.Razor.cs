/*
 * Shows pushed alerts as a stack of bars at the top of the page. OnInitialized hooks a callback
 * into the injected AlertService. Each item the service raises is appended to localList and
 * rendered, then removed after its autohide time and rendered again. BuildRenderTree draws
 * whatever localList holds, so that list is the only state shared between the timer path and
 * rendering.
 */
using GoLive.Blazor.Controls.Alerting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class Alert : ComponentBase
{
    [Inject] 
    private AlertService AlertService { get; set; } = null!;

    /// <summary>
    /// Alerts currently on screen, in arrival order. Several can be visible at once because each
    /// OnShow call removes only its own item.
    /// </summary>
    public List<AlertMessage> localList = [];
    
    
    protected override void OnInitialized()
    {
        // The callback is created with this component as its receiver, so the handler runs against
        // this instance.
        AlertService.OnShow = EventCallback.Factory.Create<AlertService.AlertItem>(this, async (item) =>
        {
            await OnShow(item);
        });
    }

    private async ValueTask OnShow(AlertService.AlertItem item)
    {
        localList.Add(item.Item);

        await InvokeAsync(StateHasChanged);
        
        // AutohideTime is in seconds, so a value of 5 waits 5000 ms before the alert is removed.
        await Task.Delay(item.AutohideTime*1000);
        
        localList.Remove(item.Item);

        await InvokeAsync(StateHasChanged);
    }
    
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        #pragma warning disable 219, 168
        // With no alerts nothing is emitted, not even the wrapper div.
        if (localList.Any())
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "pgn-wrapper");
            __builder.AddAttribute(2, "data-position", "top");

            __builder.AddAttribute(3, "style", "top: 59px;");
            foreach (var alertItem in localList)
            {
                __builder.OpenElement(4, "div");

                __builder.AddAttribute(5, "class", "pgn push-on-sidebar-open pgn-bar");

                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "class", getAlertClass(alertItem) + " ");
                __builder.AddAttribute(8, "role", "alert");
                
                __builder.OpenElement(9, "strong");
                __builder.AddContent(10, alertItem.Title);
                __builder.CloseElement();
                __builder.AddContent(11, " ");
                __builder.AddContent(12, alertItem.Description);

                __builder.CloseElement();

                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
        #pragma warning restore 219, 168
    }

    private string getAlertClass(AlertMessage alert) => "alert bordered " + alert.Level + " margin-bottom-30";
}
