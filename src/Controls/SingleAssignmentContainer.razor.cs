using GoLive.Saturn.Data.Abstractions;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq.Expressions;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public partial class SingleAssignmentContainer<TItem> : InputBase<Ref<TItem>>
	where TItem : Entity, new()
{
	[Parameter]
	public bool IsReadOnly { get; set; }

	[Parameter]
	public RenderFragment<Ref<TItem>> DisplayContent { get; set; }

	[Parameter]
	public string UnassignedDisplay { get; set; }

	[Parameter]
	public string AssignedUnknownDisplay { get; set; }

	[Parameter]
	public Func<Task<List<TItem>>> GetPossibleValues { get; set; }

	[Parameter]
	public Func<string, Task<TItem>> GetSingleValue { get; set; }

	[Parameter]
	public Func<Ref<TItem>, string> TextExpression { get; set; } = (item) =>
	{
		if (item == null) return null;

		// Throws when the reference has no loaded Item, so only wrapped loaded entities should
		// reach this default.
		return item.Item.ToString();
	};

	private bool isDisplay { get; set; } = true;
	private List<TItem> possibleValues;

	private async Task HandleEdit()
	{
		// We need a list of possible values to use as a pretty filter
		if (possibleValues == null)
		{
			// Loaded once per component instance; later edits reuse the cached list.
			possibleValues = await GetPossibleValues();
		}

		if (Value == null)
		{
			// Editing with no value starts from an empty reference so the radio list has something
			// to bind to.
			CurrentValue = new Ref<TItem>();
		}
		else
		{
			// We need to check the supplied list of items agains the actual id
			Value.Populate(possibleValues);
		}

		// Switch edit mode
		isDisplay = !isDisplay;
	}

	public override async Task SetParametersAsync(ParameterView parameters)
	{
		var valueName = nameof(Value);

		// A plain string passed as Value is treated as a record id and wrapped in a fresh
		// reference, populated from the cached list if it has been loaded.
		if (parameters.TryGetValue(valueName, out object value) && value is string id)
		{
			// We have a direct intervention with the Id

			CurrentValue = new Ref<TItem>(id);

			if (possibleValues != null) CurrentValue.Populate(possibleValues);

			var p = (parameters.ToDictionary() as Dictionary<string, object>);
			// Value is removed before delegating so the base class never tries to bind the string
			// as a reference.
			p.Remove(valueName);

			await base.SetParametersAsync(ParameterView.FromDictionary(p));
		}
		else
		{
			await base.SetParametersAsync(parameters);
		}
	}

	protected override string FormatValueAsString(Ref<TItem> value)
	{
		if (value == null) return null;

		return value.Id;
	}

	protected override bool TryParseValueFromString(string value, out Ref<TItem> result, out string validationErrorMessage)
	{
		bool success = false;

		try
		{
			// Selected radio values are ids, so parsing only wraps the string and does not check
			// it against the list.
			result = new Ref<TItem>(value);
			success = true;
			validationErrorMessage = null;
		}
		catch (Exception ex)
		{
			validationErrorMessage = $"An error occured. {ex}";
			result = default;
		}

		return success;
	}

	private IEnumerable<Ref<TItem>> getWrappedValues() => possibleValues.Select((e) => new Ref<TItem>(e));

	private async Task HandleSinglePopulate()
	{
		if (Value != null && !string.IsNullOrWhiteSpace(Value.Id))
		{
			// We have a single populate hook, we use that to load the single entity.
			// Assigns the loaded entity straight to Value, as CurrentValue would see the same Id
			// and keep the old reference, then tells the form.
			Value = await GetSingleValue(Value.Id);
			await ValueChanged.InvokeAsync(Value);
			EditContext?.NotifyFieldChanged(FieldIdentifier);

			this.StateHasChanged();
		}
	}
}
