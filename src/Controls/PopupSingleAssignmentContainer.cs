/*
 * Lets a form pick one TItem record from a paged list in a modal and binds the choice as a
 * Ref<TItem> keyed by its Id. In display mode it shows the current reference and offers Show,
 * Clear and Edit buttons. Edit fetches a page through GetPossibleValues if none is cached,
 * switches to modal mode and opens the popup. Choosing a row sets CurrentValueAsString, which
 * InputBase parses back into a new Ref through TryParseValueFromString. The pager and the filter
 * box write into the shared responseParameters, whose loadData callback is update. Both the grid
 * and the pager read the values page that refresh replaces.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using GoLive.Blazor.Controls;
using GoLive.Blazor.Controls.Forms;
using GoLive.Saturn.Data.Abstractions;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Polly;
using Polly.Contrib.WaitAndRetry;
using Polly.Extensions.Http;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
	/// <summary>
	/// TItem must be an Entity so that each row has an Id, which is compared with
	/// CurrentValueAsString to mark the current choice and hide its select button.
	/// </summary>
	public class PopupSingleAssignmentContainer<TItem> : InputBase<Ref<TItem>>
		where TItem : Entity, new()
	{
		HxModal? popup;
		[Parameter] public bool IsReadOnly { get; set; }
		bool isDisplay { get; set; } = true;

		[Parameter] public RenderFragment<Ref<TItem>>? DisplayContent { get; set; }
		[Parameter] public string? UnassignedDisplay { get; set; }
		[Parameter] public string? AssignedUnknownDisplay { get; set; }
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			if (isDisplay)
			{
				// A null Value and a Ref with a blank Id both count as unassigned. A Ref with an
				// Id but no loaded Item falls through to AssignedUnknownDisplay.
				if (Value == null || string.IsNullOrWhiteSpace(Value.Id))
				{
					__builder.AddContent(0, UnassignedDisplay);
				}
				else if (Value.Item != null)
				{
					// Without a DisplayContent template the item shows as its TextExpression.
					__builder.AddContent(1, DisplayContent != null ? DisplayContent(Value) : content => content.AddContent(0, TextExpression(Value)));
				}
				else
				{
					__builder.AddContent(2, AssignedUnknownDisplay);
				}
			}
			else
			{
				// The modal is in the render tree only while isDisplay is false, so popup is only
				// set after this branch has rendered once.
				__builder.OpenComponent<HxModal>(3);
				__builder.AddComponentParameter(4, "Title", "Select");
				__builder.AddComponentParameter(5, "Size", new ModalSize?(ModalSize.Small));
				__builder.AddComponentParameter(6, "ShowCloseButton", new bool?(false));
				// However the modal closes, including through the footer button, the component
				// returns to display mode.
				__builder.AddComponentParameter(7, "OnClosed", EventCallback.Factory.Create(this, () => { isDisplay = true; }));
				__builder.AddAttribute(8, "BodyTemplate", (RenderFragment)(__builder2 =>
				{
					__builder2.OpenComponent<AutoRefreshingHxGrid<TItem>>(9);
					// The grid's request argument is ignored, and rows always come from the cached
					// values page, so paging and filtering work through responseParameters rather
					// than through the grid.
					__builder2.AddComponentParameter(10, "DataProvider", new GridDataProviderDelegate<TItem>(_ => Task.FromResult(Grid.GetGridDataProvider(values))));
					__builder2.AddComponentParameter(11, "Hover", new bool?(false));
					__builder2.AddComponentParameter(12, "Striped", new bool?(true));
					__builder2.AddComponentParameter(13, "ItemRowCssClassSelector", new Func<TItem, string>(ItemRowCssClassSelector));
					__builder2.AddComponentParameter(14, "ItemRowCssClass", "p-0");
					__builder2.AddAttribute(15, "Columns", (RenderFragment)(__builder3 =>
					{
						__builder3.OpenComponent<HxGridColumn<TItem>>(16);
						__builder3.AddComponentParameter(17, "HeaderText", "");
						__builder3.AddComponentParameter(18, "ItemCssClass", "p-0");
						__builder3.AddAttribute(19, "ItemTemplate", (RenderFragment<TItem>)(item => __builder4 =>
						{
							// The current choice gets no button, so the same row can't be picked
							// twice; instead ItemRowCssClassSelector highlights that row.
							if (CurrentValueAsString != item.Id)
							{
								__builder4.OpenComponent<HxButton>(20);
								__builder4.AddComponentParameter(21, "Color", new ThemeColor?(ThemeColor.Success));
								__builder4.AddComponentParameter(22, "Outline", new bool?(item.Id == CurrentValueAsString));
								__builder4.AddComponentParameter(23, "Icon", BootstrapIcon.Check2);
								__builder4.AddComponentParameter(24, "Size", new ButtonSize?(ButtonSize.Small));
								__builder4.AddComponentParameter(25, "CssClass", "m-1");
								// Setting CurrentValueAsString sends the Id through
								// TryParseValueFromString, and InputBase then updates Value and
								// notifies the form.
								__builder4.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { CurrentValueAsString = item.Id; }));
								__builder4.CloseComponent();
							}
						}));
						__builder3.CloseComponent();
						__builder3.OpenComponent<HxGridColumn<TItem>>(28);
						__builder3.AddComponentParameter(29, "HeaderText", "Name");
						// Each TItem row is passed to TextExpression as a Ref<TItem>, so a custom
						// TextExpression must handle grid rows as well as the bound value.
						__builder3.AddComponentParameter(30, "ItemTextSelector", new Func<TItem, string>(item => TextExpression(item)));
						__builder3.CloseComponent();
					}));
					__builder2.CloseComponent();
					__builder2.OpenComponent<Pager>(32);
					__builder2.AddComponentParameter(33, "Result", values);
					// The pager and the filter only change responseParameters, and any refetch
					// goes through update, which is registered as its loadData callback.
					__builder2.AddComponentParameter(34, "PageChanged", EventCallback.Factory.Create<int>(this, i => { responseParameters.CurrentPage = i; }));
					__builder2.AddComponentParameter(35, "NumberToShow", 5);
					__builder2.CloseComponent();
					__builder2.OpenComponent<Row>(37);
					__builder2.AddComponentParameter(38, "Title", "Filter");
					__builder2.AddAttribute(39, "ChildContent", (RenderFragment)(__builder3 =>
					{
						__builder3.OpenComponent<DebounceTextBox>(40);
						__builder3.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<string>(this, (string s) => { responseParameters.FilterText = s; }));
						__builder3.AddComponentParameter(42, "class", "form-control form-control-sm pull-right");
						__builder3.AddComponentParameter(43, "placeholder", "Search");
						__builder3.AddComponentParameter(44, "aria-controls", "order-listing");
						__builder3.CloseComponent();
					}));
					__builder2.CloseComponent();
				}));
				__builder.AddAttribute(45, "FooterTemplate", (RenderFragment)(__builder2 =>
				{
					__builder2.OpenComponent<HxButton>(46);
					__builder2.AddComponentParameter(47, "Text", "Close");
					// popup is set by the reference capture below by the time this footer can be
					// clicked, because the footer only exists inside the rendered modal.
					__builder2.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await popup.HideAsync()));
					__builder2.AddComponentParameter(49, "Color", new ThemeColor?(ThemeColor.Primary));
					__builder2.CloseComponent();
				}));
				__builder.AddComponentReferenceCapture(50, reference => popup = (HxModal)reference);
				__builder.CloseComponent();
			}
			// Show appears only when the Id has no loaded Item and a single-item loader was
			// supplied, since HandleSinglePopulate calls GetSingleValue directly.
			if (Value != null && Value.Item == null && !string.IsNullOrWhiteSpace(Value.Id) && GetSingleValue != null)
			{
				__builder.OpenElement(51, "button");
				__builder.AddAttribute(52, "type", "button");
				__builder.AddAttribute(53, "class", "btn btn-outline-secondary btn-sm btn-square float-right");
				__builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSinglePopulate));
				__builder.AddContent(55, "Show");
				__builder.CloseElement();
			}
			if (Value != null && !IsReadOnly && ShowClearButton)
			{
				__builder.OpenElement(56, "button");
				__builder.AddAttribute(57, "type", "button");
				__builder.AddAttribute(58, "class", "btn btn-danger btn-sm btn-square float-right");
				// Clearing passes null through TryParseValueFromString, so the field then holds
				// whatever Ref that method builds from a null Id.
				__builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { CurrentValueAsString = null; }));
				__builder.AddContent(60, "Clear");
				__builder.CloseElement();
			}
			// Edit is hidden while the modal is open, so HandleEdit always starts from display
			// mode and its toggle always opens the popup.
			if (!IsReadOnly && isDisplay)
			{
				__builder.OpenElement(61, "button");
				__builder.AddAttribute(62, "type", "button");
				__builder.AddAttribute(63, "class", "btn btn-warning btn-sm btn-square float-right");
				__builder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleEdit));
				__builder.AddContent(65, "Edit");
				__builder.CloseElement();
			}
		}

		[Parameter] public Func<PagedResponseParameters, Task<PagedResponse<TItem>>>? GetPossibleValues { get; set; }
		[Parameter] public Func<string, Task<TItem?>>? GetSingleValue { get; set; }
		PagedResponse<TItem> values { get; set; }
		protected override async Task OnInitializedAsync()
		{
			// Registering update here lets responseParameters trigger a refetch with its current
			// page and filter.
			responseParameters.loadData = update;
			return;
		}
		async Task HandleEdit()
		{
			// Only the first Edit fetches. Later opens reuse the cached page, which refresh keeps
			// current.
			values = values ?? await GetPossibleValues(responseParameters);
			if (values != null && values.Data!=null)
			{
				// Value gets the page's records so it can pick up its Item if the chosen record is
				// among them.
				Value?.Populate(values?.Data);
			}
			isDisplay = !isDisplay;
			StateHasChanged();
			// StateHasChanged only queues a render. Yielding lets the render that mounts HxModal
			// and captures popup run before ShowAsync; otherwise popup would still be null on the
			// first open.
			await Task.Delay(1);
			if (!isDisplay)
			{
				await popup.ShowAsync();
			}
		}
		public override Task SetParametersAsync(ParameterView parameters)
		{
			// A non-empty incoming Ref is replaced by a fresh Ref built from its Id, so the
			// component never keeps the parent's instance; populating
			// it from the cached page fills Item when the chosen record is on that page.
			if (parameters.TryGetValue(nameof(Value), out Ref<TItem> rc) && rc != null && !string.IsNullOrWhiteSpace(rc.Id))
			{
				CurrentValue = new(rc.Id);
				if (values != null)
				{
					CurrentValue.Populate(values?.Data);
				}
				// The parameters are set as they came, so the form's cascaded EditContext arrives as
				// a cascading value; Value then gets the fresh Ref back.
				var fresh = Value;
				parameters.SetParameterProperties(this);
				Value = fresh;
				return base.SetParametersAsync(ParameterView.Empty);
			}
			return base.SetParametersAsync(parameters);
		}

		protected override string? FormatValueAsString(Ref<TItem>? value)
		{
			// A null Ref formats as null. Otherwise only the Id is exposed, and the select buttons
			// and row highlighting compare against it.
			if (value==null)
			{
				return null;
			}
			return value.Id;
		}

		protected override bool TryParseValueFromString(string? value, out Ref<TItem>? result, out string? validationErrorMessage)
		{
			bool success = false;
			try
			{
				// Any string, null included, is taken as an Id. Parsing fails only if the Ref
				// constructor throws, and then the exception text becomes the validation message.
				result = new(value);
				success = true;
				validationErrorMessage = null;

			}
			catch (Exception e)
			{
				validationErrorMessage = $"An error occured. {e}";
				result = null;
			}

			return success;
		}
		IEnumerable<Ref<TItem>>? getWrappedValues() => values?.Data.Select(e => new Ref<TItem>(e));

		[Parameter]
		public Func<Ref<TItem>, string> TextExpression { get; set; } = (Ref<TItem> item) => item?.Item.ToString();
		async Task HandleSinglePopulate()
		{
			if (Value != null && !string.IsNullOrWhiteSpace(Value.Id))
			{
				// The loaded item replaces Value entirely, and the form is told; if the loader
				// returns null, the field becomes unassigned.
				Value = await GetSingleValue(Value.Id);
				await ValueChanged.InvokeAsync(Value);
				EditContext?.NotifyFieldChanged(FieldIdentifier);
				StateHasChanged();
			}
		}
		string ItemRowCssClassSelector(TItem arg)
		{
			// Only the row whose Id equals the current value's Id is highlighted. For example, a
			// value of "a" marks the row with Id "a" and no other.
			if (CurrentValueAsString != arg.Id)
			{
				return "";
			}
			return "bg-success";
		}

		PagedResponseParameters responseParameters = new();
		private void update()
		{
			// update may be invoked outside the renderer's sync context, so the fetch and
			// re-render are marshalled through InvokeAsync; the task is deliberately not awaited,
			// so a failed fetch is handed to the renderer as this component's error.
			_ = InvokeAsync(async () => { try { await refresh(); } catch (Exception e) { await DispatchExceptionAsync(e); } });
		}
		private async Task refresh()
		{
			// The whole cached page is replaced, and the grid's data provider and the Pager both
			// read the new page on the next render.
			values = await GetPossibleValues(responseParameters);
			StateHasChanged();
		}

		[Parameter]
		public bool ShowClearButton { get; set; } = true;
	}
}
