// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): holds the current breadcrumb trail.
namespace GoLive.Blazor.Controls.Breadcrumb;

public class BreadcrumbService
{
    public BreadcrumbList? Breadcrumbs { get; private set; }

    public event Action? BreadcrumbsChanged;

    public void Clear()
    {
        Breadcrumbs = null;
        BreadcrumbsChanged?.Invoke();
    }
}
