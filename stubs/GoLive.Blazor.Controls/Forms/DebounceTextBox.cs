// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): a text input that reports its value once typing pauses.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace GoLive.Blazor.Controls.Forms;

public class DebounceTextBox : ComponentBase, IDisposable
{
    [Parameter]
    public string? Value { get; set; }

    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object>? AdditionalAttributes { get; set; }

    private CancellationTokenSource? pending;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "value", Value);
        builder.AddAttribute(3, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
        builder.CloseElement();
    }

    // Each keystroke restarts the wait; only the text present after half a second without typing is reported.
    private async Task OnInput(ChangeEventArgs e)
    {
        pending?.Cancel();
        pending = new CancellationTokenSource();
        var token = pending.Token;

        try
        {
            await Task.Delay(500, token);
        }
        catch (TaskCanceledException)
        {
            return;
        }

        await ValueChanged.InvokeAsync(e.Value?.ToString() ?? string.Empty);
    }

    public void Dispose() => pending?.Cancel();
}
