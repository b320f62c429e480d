// Stand-in for GoLive.Blazor.Controls (not served by NuGet here): base of a component that renders the current breadcrumb trail.
using Microsoft.AspNetCore.Components;

namespace GoLive.Blazor.Controls.Breadcrumb;

public abstract class BreadcrumbBase : ComponentBase, IDisposable
{
    [Inject]
    protected BreadcrumbService BreadcrumbService { get; set; } = null!;

    // The trail to render; null when there is none.
    protected BreadcrumbList? items;

    protected override void OnInitialized()
    {
        items = BreadcrumbService.Breadcrumbs;
        BreadcrumbService.BreadcrumbsChanged += OnBreadcrumbsChanged;
    }

    private void OnBreadcrumbsChanged()
    {
        items = BreadcrumbService.Breadcrumbs;
        _ = InvokeAsync(StateHasChanged);
    }

    public void Dispose() => BreadcrumbService.BreadcrumbsChanged -= OnBreadcrumbsChanged;
}
