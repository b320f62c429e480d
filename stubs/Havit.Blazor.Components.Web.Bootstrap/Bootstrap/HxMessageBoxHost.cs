// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// Shows the message boxes asked for through <see cref="IHxMessageBoxService"/>: a modal with the
/// title, the text and one button per flag in the request's buttons.
/// </summary>
public class HxMessageBoxHost : ComponentBase, IDisposable
{
    /// <summary>
    /// This stub renders buttons only for the Abort, Retry, Ok and Cancel flags, with fixed English
    /// texts; any other flag in the request gives no button. Havit's host also renders Yes, No and
    /// Ignore buttons and localizes the texts.
    /// </summary>
    private static readonly (MessageBoxButtons Button, string Text, ThemeColor Color)[] buttonOrder =
    [
        (MessageBoxButtons.Abort, "Abort", ThemeColor.Danger),
        (MessageBoxButtons.Retry, "Retry", ThemeColor.Secondary),
        (MessageBoxButtons.Ok, "OK", ThemeColor.Primary),
        (MessageBoxButtons.Cancel, "Cancel", ThemeColor.Secondary)
    ];

    private HxModal modal = default!;
    private MessageBoxRequest request;
    private MessageBoxButtons clicked;
    private TaskCompletionSource<MessageBoxButtons>? completion;

    [Inject] private IHxMessageBoxService MessageBoxService { get; set; } = default!;

    protected override void OnInitialized()
    {
        ((HxMessageBoxService)MessageBoxService).OnShowAsync = ShowAsync;
    }

    private async Task<MessageBoxButtons> ShowAsync(MessageBoxRequest request)
    {
        this.request = request;
        clicked = MessageBoxButtons.None;
        completion = new TaskCompletionSource<MessageBoxButtons>();
        var current = completion;
        await InvokeAsync(StateHasChanged);
        await modal.ShowAsync();
        return await current.Task;
    }

    private async Task ClickAsync(MessageBoxButtons button)
    {
        clicked = button;
        await modal.HideAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxModal>(0);
        builder.AddComponentParameter(1, nameof(HxModal.Title), request.Title);
        builder.AddComponentParameter(2, nameof(HxModal.ShowCloseButton), request.ShowCloseButton);
        builder.AddComponentParameter(3, nameof(HxModal.OnClosed), EventCallback.Factory.Create(this, () => completion?.TrySetResult(clicked)));
        builder.AddComponentParameter(4, nameof(HxModal.BodyTemplate), (RenderFragment)(body => body.AddContent(5, request.Text)));
        builder.AddComponentParameter(6, nameof(HxModal.FooterTemplate), (RenderFragment)(footer =>
        {
            foreach (var (button, text, color) in buttonOrder)
            {
                if (request.Buttons.HasFlag(button))
                {
                    footer.OpenComponent<HxButton>(7);
                    footer.AddComponentParameter(8, nameof(HxButton.Text), text);
                    footer.AddComponentParameter(9, nameof(HxButton.Color), (ThemeColor?)color);
                    footer.AddComponentParameter(10, nameof(HxButton.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickAsync(button)));
                    footer.CloseComponent();
                }
            }
        }));
        builder.AddComponentReferenceCapture(11, value => modal = (HxModal)value);
        builder.CloseComponent();
    }

    public void Dispose()
    {
        ((HxMessageBoxService)MessageBoxService).OnShowAsync = null;
    }
}
