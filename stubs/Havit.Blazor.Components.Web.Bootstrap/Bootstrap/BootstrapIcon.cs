// Stand-in for Havit.Blazor.Components.Web.Bootstrap (not served by NuGet here).
namespace Havit.Blazor.Components.Web.Bootstrap;

/// <summary>A Bootstrap Icons icon, rendered as &lt;i class="bi bi-{name}"&gt;.</summary>
public class BootstrapIcon : IconBase
{
    private readonly string name;

    private BootstrapIcon(string name)
    {
        this.name = name;
    }

    internal override string CssClass => "bi bi-" + name;

    /// <summary>
    /// Only these twenty icons exist in this stub, unlike Havit's BootstrapIcon, which has a static
    /// property for every icon of Bootstrap Icons.
    /// </summary>
    public static BootstrapIcon Alarm { get; } = new("alarm");
    public static BootstrapIcon ArrowUpCircle { get; } = new("arrow-up-circle");
    public static BootstrapIcon BadgeAdFill { get; } = new("badge-ad-fill");
    public static BootstrapIcon Check2 { get; } = new("check2");
    public static BootstrapIcon ChevronDown { get; } = new("chevron-down");
    public static BootstrapIcon ChevronUp { get; } = new("chevron-up");
    public static BootstrapIcon Clipboard { get; } = new("clipboard");
    public static BootstrapIcon Dash { get; } = new("dash");
    public static BootstrapIcon DashLg { get; } = new("dash-lg");
    public static BootstrapIcon ExclamationCircle { get; } = new("exclamation-circle");
    public static BootstrapIcon ExclamationDiamond { get; } = new("exclamation-diamond");
    public static BootstrapIcon ExclamationTriangleFill { get; } = new("exclamation-triangle-fill");
    public static BootstrapIcon EyeFill { get; } = new("eye-fill");
    public static BootstrapIcon InfoCircle { get; } = new("info-circle");
    public static BootstrapIcon Pencil { get; } = new("pencil");
    public static BootstrapIcon PersonAdd { get; } = new("person-add");
    public static BootstrapIcon PlusCircle { get; } = new("plus-circle");
    public static BootstrapIcon PlusLg { get; } = new("plus-lg");
    public static BootstrapIcon SendFill { get; } = new("send-fill");
    public static BootstrapIcon Trash3 { get; } = new("trash3");
}
