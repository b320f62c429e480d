// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
namespace Havit.Blazor.Components.Web.Bootstrap;

public enum ThemeColor
{
    Primary,
    Secondary,
    Success,
    Danger,
    Warning
}

public enum ButtonSize
{
    Small
}

public enum ModalSize
{
    Small,
    Large
}

public enum ModalBackdrop
{
    /// <summary>A click on the backdrop does not close the modal.</summary>
    Static
}

public enum ToastContainerPosition
{
    TopEnd
}

public enum ValidationMessageMode
{
    /// <summary>The validation message is shown below the input.</summary>
    Regular
}
