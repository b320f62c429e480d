// Stand-in for Havit.Blazor.Components.Web (not served by NuGet here).
namespace Havit.Blazor.Components.Web;

public class MessengerMessage
{
    public string? Text { get; set; }
    /// <summary>Milliseconds after which the message hides itself; null keeps it until closed.</summary>
    public int? AutohideDelay { get; set; }
}

public interface IHxMessengerService
{
    void AddMessage(MessengerMessage message);
}

internal sealed class HxMessengerService : IHxMessengerService
{
    /// <summary>Raised for every message added; HxMessenger shows them.</summary>
    internal event Action<MessengerMessage>? OnMessageAdded;

    public void AddMessage(MessengerMessage message) => OnMessageAdded?.Invoke(message);
}
