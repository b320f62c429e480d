/*
 * Clipboard helper built on browser JS interop. Copy writes text with the browser clipboard API
 * and, once that call completes, shows a green toast that hides after 2000 ms; Read returns the
 * clipboard text. If the interop call throws, the exception reaches the caller and no toast
 * appears.
 */
using System.Threading.Tasks;

using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;

using Microsoft.JSInterop;

namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public class ClipboardService
    {
        public ClipboardService(IJSRuntime jsRuntime, IHxMessengerService messengerService)
        {
            JSRuntime = jsRuntime;
            MessengerService = messengerService;
        }

        public IJSRuntime JSRuntime { get; set; }
        public IHxMessengerService MessengerService { get; set; }

        public async Task Copy(string Input)
        {
            await JSRuntime.InvokeVoidAsync("navigator.clipboard.writeText", Input);
            MessengerService.AddMessage(new BootstrapMessengerMessage()
            {
                AutohideDelay = 2000,
                Text = "Copied!",
                Color = ThemeColor.Success
            });
        }
        public async Task<string> Read() { return await JSRuntime.InvokeAsync<string>("navigator.clipboard.readText"); }
    }
}
