using GoLive.Blazor.Controls;
using Ljbc1994.Blazor.IntersectionObserver;
using Ljbc1994.Blazor.IntersectionObserver.API;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public partial class TabsPage : ComponentBase, IAsyncDisposable
{
	/// <summary>
	/// Guid is used to group all <see cref="TabsPage"/> with their respective <see cref="GoLive.Blazor.Controls.Tabs"/>.
	/// </summary>
	[Parameter]
	public string Id { get; set; } = $"t{Guid.NewGuid():N}";

	[Inject]
	public ConsoleLogger Logger { get; set; }

	[CascadingParameter]
	public TabsBase Parent { get; set; }

	[Parameter]
	public RenderFragment ChildContent { get; set; }

	[Parameter]
	public string Title { get; set; }

	[Parameter]
	public string TitleIcon { get; set; }

	[Parameter]
	public string AdditionalClasses { get; set; }

	[Parameter]
	public EventCallback<bool> VisibilityToggle { get; set; }

	[Parameter]
	public bool ShowAsDefault { get; set; }
	
	[Parameter]
	public bool Disabled { get; set; }

	private IntersectionObserver observer { get; set; }

	[Inject]
	public IIntersectionObserverService ObserverService { get; set; }

	public bool IsElementVisible { get; set; }
	public ElementReference parentDiv { get; set; }

	protected override async Task OnInitializedAsync()
	{
		// Exceptions must be thrown in OnInitialized rather than in OnParametersSet,
		// because in OnParametersSet this component adds itself to the parent tabpage
		// which triggers a re-render, which would lead to an infinite loop with the exception

		if (Parent == null) throw new ArgumentNullException("Parent", "TabPage must exist within a TabControl");

		await base.OnInitializedAsync();

		// Registering triggers a parent re-render, which is why the parent check must run before
		// this line.
		Parent.AddPage(this);
		StateHasChanged();
		await Task.Delay(1); // This seems to make it a bit more stable when switching between tabs
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if(firstRender)
		{
			await SetupObserver();
		}
		await base.OnAfterRenderAsync(firstRender);
	}
	
	protected async Task SetupObserver()
	{
		// The observer needs the rendered div, so it is set up only after the first render.
		observer = await ObserverService.Observe(parentDiv, async entries =>
		{
			// Only the first entry is read; with one observed element there should be only one.
			var first = entries.FirstOrDefault();

			IsElementVisible = first.IsIntersecting;
			await VisibilityToggle.InvokeAsync(IsElementVisible);
		}, null);
	}

	protected async Task TeardownObserver() {

		if(observer is not null)
			await observer.Disconnect();
	}

	public async Task Show()
	{
		// A disabled page is enabled first so its tab can be selected.
		if (Disabled)
		{
			Disabled = false;
			StateHasChanged();
		}

		await Parent.ShowPage(this);
	}

	/// <summary>
	/// Releases the observer; components that never finished a first render have none to dispose.
	/// </summary>
	public async ValueTask DisposeAsync()
	{
		if (observer is not null)
			await observer.Dispose();
	}
}
