// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): a breadcrumb trail.
namespace GoLive.Blazor.Controls.Breadcrumb;

public class BreadcrumbList
{
    public List<BreadcrumbItem> Items { get; set; } = new();
}
