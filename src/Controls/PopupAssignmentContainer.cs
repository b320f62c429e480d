/*
 * Edits a list of references to TItem entities as a form input. In display mode it shows the
 * UnassignedDisplay text for an empty or null list, the DisplayContent template once every
 * reference has its item loaded, or AssignedUnknownDisplay otherwise, plus Show, Clear and Edit
 * buttons. Edit switches to a modal grid fed by GetPossibleValues, where each row's button adds or
 * removes that item through CurrentValue. Paging and filtering write into the shared
 * responseParameters, whose loadData callback refetches the page. The string form is a
 * comma-separated list of 24-character hex ids, parsed and formatted by the InputBase overrides.
 */
namespace FENRADEX.MainWebsite.Web.Client.Controls;

using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using GoLive.Saturn.Data.Entities;
using GoLive.Saturn.Data.Abstractions;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq;

/// <summary>
/// The bound value is a list of Ref&lt;TItem&gt;, each read here for its Id and for an Item that
/// may or may not be loaded.
/// </summary>
public class PopupAssignmentContainer<TItem> : InputBase<List<Ref<TItem>>>
	where TItem : Entity, new()
{
	private HxModal popup;
	
	[Parameter]
	public bool IsReadOnly { get; set; }
	
	[Parameter]
	public RenderFragment<List<Ref<TItem>>> DisplayContent { get;set; }

	[Parameter]
	public string UnassignedDisplay { get;set; }

	[Parameter]
	public string AssignedUnknownDisplay { get;set; }

	[Parameter]
	public bool ShowClearButton { get;set; }

	private PagedResponse<TItem> values { get;set; }

	[Parameter]
	public Func<PagedResponseParameters, Task<PagedResponse<TItem>>> GetPossibleValues { get; set; }

	[Parameter]
	public Func<List<string>, Task<List<TItem>>> GetSingleValue { get; set; }

	private bool isDisplay { get;set; } = true;

	[Parameter]
	public Func<List<Ref<TItem>>, string> TextExpression { get;set; } = (item) => $"{item.Count} Items"; 

	[Parameter]
	public Func<Ref<TItem>, string> SingleTextExpression { get;set; } = (item) => item.Item?.Id ?? "";

	private List<Ref<TItem>> currentValue = [];
	
    private PagedResponseParameters responseParameters = new();

	protected override Task OnInitializedAsync()
    {
        // Wires the shared parameters object to update, so anything that raises its loadData
        // refetches and re-renders; the Pager and filter callbacks below only change CurrentPage
        // and FilterText on it.
        responseParameters.loadData = update;

		return Task.CompletedTask;
    }

	private async Task HandleEdit()
	{
		// The local shadows the field: the first edit fetches a page and caches it in this.values,
		// and later edits reuse that cache, which only refresh replaces.
		var values = this.values ?? (this.values = await GetPossibleValues(responseParameters));
		

		if(Value == null)
		{
			// Replacing a null Value through CurrentValue notifies the form and gives the grid's
			// row selector and assign buttons a list to read instead of null.
			CurrentValue = [];
		}
		else if(Value.Any(e => e.Item == null))
		{
			if(values is not null && values.Data is not null) 
			{
				// Missing items are filled from the cached page only, not from GetSingleValue.
				await Value.Populate(values?.Data);  
			}
		}

		// The Edit button is rendered only in display mode, so this toggle enters edit mode;
		// leaving it is done by the modal's OnClosed.
		isDisplay = !isDisplay;

		StateHasChanged(); 

		// Renders first and yields briefly so the modal exists and its reference capture has set
		// popup before ShowAsync is called; otherwise popup could still be null on the first edit.
		await Task.Delay(1);
		if(!isDisplay) 
		{
			await popup.ShowAsync();
		}
	}

	private async Task HandleSinglePopulate()
	{
		if(Value != null && Value.Count > 0)
		{
			// if all the values in the list have items just return
			if(Value.All(e => e.Item != null)) { return; }

			// Requests every id in the list, including ones whose item is already loaded.
			var items = await GetSingleValue(Value.Select(f => f.Id).ToList());
			await Value.Populate(items);

			// Re-renders so the display branch is chosen again for the updated references.
			StateHasChanged();
		}
	}

	private string ItemRowCssClassSelector(TItem arg)
    {
        // Compares against Value, while the assign buttons compare against CurrentValue; both
        // point to the same list, because CurrentValue reads Value.
        if(Value.Select(e => e.Id).Contains(arg.Id)) {
            return "bg-success";
        }
        else {
            return "";
        }
    }

    void update()
    {
        // Marshals onto the renderer's context because loadData can be raised outside a component
        // event, where StateHasChanged cannot be called directly; a failed fetch is handed to the
        // renderer as this component's error.
        InvokeAsync(async () => 
        {
            try { await refresh(); } catch (Exception e) { await DispatchExceptionAsync(e); }
        });
    }

    async Task refresh()
    {   
        // Replaces the cache HandleEdit reads, so reopening the modal shows the most recently
        // fetched page.
        values = await GetPossibleValues(responseParameters);
        this.StateHasChanged();
    }


	protected override bool TryParseValueFromString(string value, out List<Ref<TItem>> result, out string validationErrorMessage)
	{
		var success = false;
		result = new();
		// Blank input, including the null written by the Clear button, parses to an empty list and
		// counts as valid.
		if(string.IsNullOrWhiteSpace(value))
		{
			result = new List<Ref<TItem>>();
			success = true;
		}
		else if(value.Contains(','))
		{
			// Each part is parsed on its own and only valid ones are added, but success keeps
			// just the last part's result, so "valid,bad" fails and "bad,valid" succeeds with one
			// item.
			foreach(var s in value.Split(','))
			{
				success = parseSingleValue(s, out Ref<TItem> r);
				if(success)
					result.Add(r);
			}
		}
		else
		{
			success = parseSingleValue(value, out Ref<TItem> r);
			if(success)
				result.Add(r);
		}

		// Example: "x" fails the length check, so the form gets "Invalid value" and result stays
		// empty.
		validationErrorMessage = !success ? "Invalid value" : string.Empty;
		return success;
    }	
	
	private static bool parseSingleValue(string value, out Ref<TItem> result)
	{
		// A valid id is exactly 24 hex digits of either case; 23 or 25 characters, or any
		// character outside 0-9, a-f and A-F, fail and yield an empty Ref.
		if(value.Length != 24)
		{
			result = new Ref<TItem>();
			return false;
		}

		if(!IsHex(value))
		{
			result = new Ref<TItem>();
			return false;
		}

		result = new Ref<TItem>(value);
		return true;
	}

	private static bool IsHex(IEnumerable<char> chars)
	{
		foreach (char c in chars)
		{
			var isHex = ((c >= '0' && c <= '9') ||
					(c >= 'a' && c <= 'f') ||
					(c >= 'A' && c <= 'F'));

			if (!isHex)
			{
				return false;
			}
		}
		return true;
	}

	protected override string FormatValueAsString(List<Ref<TItem>> value)
	{

		if(value == null || value.Count == 0)
		{
			return string.Empty;
		}

		// Blank ids are dropped, so a list with ids A, empty and B formats as "A,B", which
		// TryParseValueFromString reads back as two references if both are valid ids.
		return string.Join(',', value.Where(e => !string.IsNullOrWhiteSpace(e.Id)).Select(e => e.Id).ToList());
	}

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{

		// Sequence numbers are fixed literals per call site, as the renderer's diffing needs,
		// including inside the nested fragments.
		if(isDisplay)
		{
			if(Value is null || Value.Count == 0)
			{
				__builder.AddContent(0, UnassignedDisplay);
			}
			else if(Value is { Count: > 0 } && Value.All(e => e.Item is not null))
			{
				__builder.AddContent(1, DisplayContent(Value));
			}
			else
			{
				__builder.AddContent(2, AssignedUnknownDisplay);
			}
		}
		else
		{
			__builder.OpenComponent<HxModal>(3);
			__builder.AddComponentParameter(4, "Title", "Select");
			__builder.AddComponentParameter(5, "Size", (ModalSize?)ModalSize.Small);
			__builder.AddComponentParameter(6, "ShowCloseButton", (bool?)false);
			// Closing the modal by any route returns to display mode, which also brings back the
			// Edit button.
			__builder.AddComponentParameter(7, "OnClosed", EventCallback.Factory.Create(this, () => { isDisplay = true; }));
			__builder.AddAttribute(8, "BodyTemplate", (RenderFragment)(body =>
			{
				body.OpenComponent<AutoRefreshingHxGrid<TItem>>(9);
				// The grid ignores its request and always shows the cached page; paging and
				// filtering are done by the Pager and filter box below through responseParameters.
				body.AddComponentParameter(10, "DataProvider", new GridDataProviderDelegate<TItem>(_ => Task.FromResult(Grid.GetGridDataProvider<TItem>(values))));
				body.AddComponentParameter(11, "Hover", (bool?)false);
				body.AddComponentParameter(12, "Striped", (bool?)true);
				body.AddComponentParameter(13, "ItemRowCssClassSelector", new Func<TItem, string>(ItemRowCssClassSelector));
				body.AddComponentParameter(14, "ItemRowCssClass", "p-0");
				body.AddAttribute(15, "Columns", (RenderFragment)(columns =>
				{
					columns.OpenComponent<HxGridColumn<TItem>>(16);
					columns.AddComponentParameter(17, "HeaderText", "");
					columns.AddComponentParameter(18, "ItemCssClass", "p-0");
					columns.AddAttribute(19, "ItemTemplate", (RenderFragment<TItem>)(item => cell =>
					{
						// is assigned?
						if(CurrentValue.Select(r => r.Id).Contains(item.Id))
						{
							cell.OpenComponent<HxButton>(20);
							cell.AddComponentParameter(21, "Color", (ThemeColor?)ThemeColor.Danger);
							cell.AddComponentParameter(22, "Icon", BootstrapIcon.Dash);
							cell.AddComponentParameter(23, "Size", (ButtonSize?)ButtonSize.Small);
							cell.AddComponentParameter(24, "CssClass", "m-1");
							cell.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
							{
								// Assigns a new list to CurrentValue, so the form is told of the
								// change.
								CurrentValue = CurrentValue.Where(f => f.Id != item.Id).ToList();
							}));
							cell.CloseComponent();
						}
						else
						{
							cell.OpenComponent<HxButton>(26);
							cell.AddComponentParameter(27, "Color", (ThemeColor?)ThemeColor.Success);
							cell.AddComponentParameter(28, "Icon", BootstrapIcon.Check2);
							cell.AddComponentParameter(29, "Size", (ButtonSize?)ButtonSize.Small);
							cell.AddComponentParameter(30, "CssClass", "m-1");
							cell.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
							{
								// Adds the item itself as a reference, which depends on an
								// implicit conversion from TItem to Ref; a new list, so the form is
								// told of the change.
								CurrentValue = [.. CurrentValue, item];
							}));
							cell.CloseComponent();
						}
					}));
					columns.CloseComponent();

					columns.OpenComponent<HxGridColumn<TItem>>(33);
					columns.AddComponentParameter(34, "HeaderText", "Name");
					columns.AddComponentParameter(35, "ItemTextSelector", new Func<TItem, string>((item) => SingleTextExpression(item)));
					columns.CloseComponent();
				}));
				body.CloseComponent();

				body.OpenComponent<Pager>(37);
				body.AddComponentParameter(38, "Result", values);
				// Only records the page number; any refetch depends on responseParameters raising
				// loadData.
				body.AddComponentParameter(39, "PageChanged", EventCallback.Factory.Create<int>(this, (int i) => { responseParameters.CurrentPage = i; }));
				body.AddComponentParameter(40, "NumberToShow", 5);
				body.CloseComponent();

				body.OpenComponent<Row>(42);
				body.AddComponentParameter(43, "Title", "Filter");
				body.AddAttribute(44, "ChildContent", (RenderFragment)(row =>
				{
					row.OpenComponent<DebounceTextBox>(45);
					// Like the Pager, only stores the filter text on the shared parameters.
					row.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, (string s) => { responseParameters.FilterText = s; }));
					row.AddComponentParameter(47, "class", "form-control form-control-sm pull-right");
					row.AddComponentParameter(48, "placeholder", "Search");
					row.AddComponentParameter(49, "aria-controls", "order-listing");
					row.CloseComponent();
				}));
				body.CloseComponent();
			}));
			__builder.AddAttribute(50, "FooterTemplate", (RenderFragment)(footer =>
			{
				footer.OpenComponent<HxButton>(51);
				footer.AddComponentParameter(52, "Text", "Close");
				footer.AddComponentParameter(53, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await popup.HideAsync()));
				footer.AddComponentParameter(54, "Color", (ThemeColor?)ThemeColor.Primary);
				footer.CloseComponent();
			}));
			// Captures the modal instance that HandleEdit shows and the Close button hides.
			__builder.AddComponentReferenceCapture(55, reference => popup = (HxModal)reference);
			__builder.CloseComponent();
		}

		// Show appears only when some reference lacks its item and GetSingleValue is provided,
		// since HandleSinglePopulate calls that delegate without a null check.
		if(Value is { Count: > 0 } && GetSingleValue is not null && Value.Any(e => e.Item is null))
		{
			__builder.OpenElement(56, "button");
			__builder.AddAttribute(57, "type", "button");
			__builder.AddAttribute(58, "class", "btn btn-outline-secondary btn-sm btn-square float-right");
			__builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSinglePopulate));
			__builder.AddContent(60, "Show");
			__builder.CloseElement();
		}

		if(Value is not null && !IsReadOnly)
		{
			__builder.OpenElement(61, "button");
			__builder.AddAttribute(62, "type", "button");
			__builder.AddAttribute(63, "class", "btn btn-danger btn-sm btn-square float-right");
			// Setting the string form to null goes through TryParseValueFromString, which yields
			// an empty list, so Value becomes empty rather than null and Clear stays visible.
			__builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { CurrentValueAsString = null; }));
			__builder.AddContent(65, "Clear");
			__builder.CloseElement();
		}

		// Hidden while the modal is open, so HandleEdit's toggle only runs from display mode.
		if(!IsReadOnly && isDisplay)
		{
			__builder.OpenElement(66, "button");
			__builder.AddAttribute(67, "type", "button");
			__builder.AddAttribute(68, "class", "btn btn-warning btn-sm btn-square float-right");
			__builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleEdit));
			__builder.AddContent(70, "Edit");
			__builder.CloseElement();
		}
	}
}
