// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): one entry of a breadcrumb trail.
namespace GoLive.Blazor.Controls.Breadcrumb;

public class BreadcrumbItem
{
    public string? Name { get; set; }

    public string? Link { get; set; }
}
