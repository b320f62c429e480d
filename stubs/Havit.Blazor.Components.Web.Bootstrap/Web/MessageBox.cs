// Stand-in for Havit.Blazor.Components.Web (not served by NuGet here).
namespace Havit.Blazor.Components.Web;

[Flags]
public enum MessageBoxButtons
{
    /// <summary>The result when the box is closed without pressing one of its buttons.</summary>
    None = 0,
    Ok = 1,
    Cancel = 2,
    OkCancel = Ok | Cancel,
    Abort = 4,
    Retry = 8
}

public struct MessageBoxRequest
{
    public string Title { get; set; }
    public string Text { get; set; }
    public MessageBoxButtons Buttons { get; set; }
    /// <summary>Null shows the close button.</summary>
    public bool? ShowCloseButton { get; set; }
}

public interface IHxMessageBoxService
{
    /// <summary>
    /// Shows the message box and completes with the button pressed, or with
    /// <see cref="MessageBoxButtons.None"/> when the box is closed otherwise.
    /// </summary>
    Task<MessageBoxButtons> ShowAsync(MessageBoxRequest request);

    /// <summary>Shows OK / Cancel and completes with true only when OK is pressed.</summary>
    Task<bool> ConfirmAsync(string title, string text);
}

internal sealed class HxMessageBoxService : IHxMessageBoxService
{
    /// <summary>Set by the HxMessageBoxHost that shows the boxes.</summary>
    internal Func<MessageBoxRequest, Task<MessageBoxButtons>>? OnShowAsync { get; set; }

    public Task<MessageBoxButtons> ShowAsync(MessageBoxRequest request) => OnShowAsync!(request);

    public async Task<bool> ConfirmAsync(string title, string text)
    {
        var result = await ShowAsync(new MessageBoxRequest { Title = title, Text = text, Buttons = MessageBoxButtons.OkCancel });
        return result == MessageBoxButtons.Ok;
    }
}
