/*
 * Base for tab containers: pages register through AddPage, and ShowPage enables a page and asks
 * the browser-side tab plugin to show it. Every assignment to ShowLoading or ShowError triggers a
 * re-render, and raising an error clears the loading state.
 */
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public abstract class TabsBase : ComponentBase
{
    private bool showLoading;
    private bool showError;

    [Inject]
    public ConsoleLogger? Logger { get; set; }

    [Inject] 
    protected IJSRuntime JSRuntime { get; set; } = null!;
    
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    
    [Parameter]
    public string? AdditionalParentClasses { get; set; }

    [Parameter]
    public bool ShowLoading
    {
        get => showLoading;
        set
        {
            showLoading = value;
            StateHasChanged();
        }
    }

    [Parameter]
    public bool ShowError
    {
        get => showError;
        set
        {
            // Only switching the error on clears loading; turning it off leaves ShowLoading
            // untouched.
            if (showLoading && value)
            {
                ShowLoading = false;
            }

            showError = value;
            StateHasChanged();
        }
    }

    public List<TabsPage> Pages = [];

    public void AddPage(TabsPage tabPage)
    {
        // Pages are unique by Id, so a second page with an existing Id is ignored.
        if (Pages.All(e => e.Id != tabPage.Id))
        {
            Pages.Add(tabPage);
            StateHasChanged();
        }
    }

    public async Task ShowPage(TabsPage page)
    {
        await InvokeAsync(async () =>
        {
            StateHasChanged();
            await Task.Delay(1);
        });
        
        if (page.Disabled)
        {
            page.Disabled = false;
        }
        
        StateHasChanged();
        
        await Task.Delay(1);
        
        // For a page with Id 3, this calls the global $ function with "#tab-3". It then invokes
        // tab("show") on the returned reference, which is disposed afterwards.
        await using var item = await JSRuntime.InvokeAsync<IJSObjectReference>("$", $"#tab-{page.Id}");
        
        await item.InvokeVoidAsync("tab", "show");
    }

    public void ChangeState()
    {
        StateHasChanged();
    }
}
