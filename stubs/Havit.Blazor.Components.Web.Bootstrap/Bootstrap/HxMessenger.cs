// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>A messenger message shown as a toast of the given color.</summary>
public class BootstrapMessengerMessage : MessengerMessage
{
    /// <summary>
    /// In this stub the message carries only a color beyond the base message, and the toast shows
    /// only its text. Havit's BootstrapMessengerMessage also has a title and an icon, which its
    /// toast shows in a header.
    /// </summary>
    public ThemeColor? Color { get; set; }
}

/// <summary>
/// Shows the messages added through <see cref="IHxMessengerService"/> as Bootstrap toasts at
/// <see cref="Position"/>; each hides itself after its AutohideDelay or when closed.
/// </summary>
public class HxMessenger : ComponentBase, IDisposable
{
    private readonly List<MessengerMessage> messages = new();

    [Inject] private IHxMessengerService MessengerService { get; set; } = default!;

    [Parameter] public ToastContainerPosition Position { get; set; }

    protected override void OnInitialized()
    {
        ((HxMessengerService)MessengerService).OnMessageAdded += HandleMessageAdded;
    }

    private async void HandleMessageAdded(MessengerMessage message)
    {
        await InvokeAsync(() =>
        {
            messages.Add(message);
            StateHasChanged();
        });
        if (message.AutohideDelay is int delay)
        {
            await Task.Delay(delay);
            await InvokeAsync(() => Remove(message));
        }
    }

    private void Remove(MessengerMessage message)
    {
        messages.Remove(message);
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var positionClass = Position switch
        {
            ToastContainerPosition.TopEnd => "top-0 end-0",
            _ => null
        };
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Css.Join("toast-container position-fixed p-3", positionClass));
        foreach (var message in messages)
        {
            var color = (message as BootstrapMessengerMessage)?.Color;
            builder.OpenElement(2, "div");
            builder.SetKey(message);
            builder.AddAttribute(3, "class", Css.Join("toast show align-items-center border-0", color is null ? null : "text-bg-" + color.Value.Name()));
            builder.AddAttribute(4, "role", "alert");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-flex");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "toast-body");
            builder.AddContent(9, message.Text);
            builder.CloseElement();
            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "type", "button");
            builder.AddAttribute(12, "class", "btn-close me-2 m-auto");
            builder.AddAttribute(13, "aria-label", "Close");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create(this, () => Remove(message)));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    public void Dispose()
    {
        ((HxMessengerService)MessengerService).OnMessageAdded -= HandleMessageAdded;
    }
}
