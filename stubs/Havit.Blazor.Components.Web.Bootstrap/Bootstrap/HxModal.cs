// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>
/// A Bootstrap modal rendered in place: the modal markup with "show d-block" and a backdrop while
/// shown, nothing while hidden. No JavaScript is used.
/// </summary>
public class HxModal : ComponentBase
{
    private bool shown;

    [Parameter] public string? Title { get; set; }
    [Parameter] public ModalSize? Size { get; set; }
    /// <summary>The close button in the header; shown unless false.</summary>
    [Parameter] public bool? ShowCloseButton { get; set; }
    [Parameter] public bool? Scrollable { get; set; }
    /// <summary>With <see cref="ModalBackdrop.Static"/> a click outside the dialog does not close it.</summary>
    [Parameter] public ModalBackdrop? Backdrop { get; set; }
    [Parameter] public RenderFragment? BodyTemplate { get; set; }
    [Parameter] public RenderFragment? FooterTemplate { get; set; }
    /// <summary>Raised whenever the modal is hidden, by <see cref="HideAsync"/>, the close button or the backdrop.</summary>
    [Parameter] public EventCallback OnClosed { get; set; }

    /// <summary>Called with <see cref="OnClosed"/>; used by <see cref="HxDialogBase{TResult}"/>.</summary>
    internal Action? ClosedByDialog { get; set; }

    public async Task ShowAsync()
    {
        shown = true;
        await InvokeAsync(StateHasChanged);
    }

    public async Task HideAsync()
    {
        shown = false;
        await InvokeAsync(StateHasChanged);
        ClosedByDialog?.Invoke();
        await OnClosed.InvokeAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!shown)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "modal fade show d-block");
        builder.AddAttribute(2, "tabindex", "-1");
        builder.AddAttribute(3, "role", "dialog");

        if (Backdrop != ModalBackdrop.Static)
        {
            // Covers the area around the dialog (the dialog, coming later, lies above it).
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "position-fixed top-0 start-0 w-100 h-100");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, HideAsync));
            builder.CloseElement();
        }

        var sizeClass = Size switch
        {
            ModalSize.Small => "modal-sm",
            ModalSize.Large => "modal-lg",
            _ => null
        };
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", Css.Join("modal-dialog", sizeClass, Scrollable == true ? "modal-dialog-scrollable" : null));
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "modal-content");

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "modal-header");
        builder.OpenElement(13, "h5");
        builder.AddAttribute(14, "class", "modal-title");
        builder.AddContent(15, Title);
        builder.CloseElement();
        if (ShowCloseButton != false)
        {
            builder.OpenElement(16, "button");
            builder.AddAttribute(17, "type", "button");
            builder.AddAttribute(18, "class", "btn-close");
            builder.AddAttribute(19, "aria-label", "Close");
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create(this, HideAsync));
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "modal-body");
        builder.AddContent(23, BodyTemplate);
        builder.CloseElement();

        if (FooterTemplate is not null)
        {
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "modal-footer");
            builder.AddContent(26, FooterTemplate);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "modal-backdrop fade show");
        builder.CloseElement();
    }
}
