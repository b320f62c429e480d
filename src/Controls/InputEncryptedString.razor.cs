/*
 * Edits an EncryptedString and reports changes through ValueChanged. Setting parameters makes sure
 * Value is not null. HandleSet marks Value populated only when its decoded text is not blank.
 * HandleReset swaps in a fresh unpopulated value, then raises the same callback.
 */
using GoLive.Saturn.Data.Entities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public partial class InputEncryptedString : ComponentBase
{
    [Parameter]
    public EncryptedString Value { get; set; }

    [Parameter]
    public EventCallback<EncryptedString> ValueChanged { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

	bool isLoaded = false;


	protected override Task OnParametersSetAsync()
	{
		Value ??= new();

		isLoaded = true;
		return Task.CompletedTask;
	}


	private async Task HandleSet()
	{
		if (!String.IsNullOrWhiteSpace(Value.Decoded))
		{
			Value.Populated = true;
		}

		this.StateHasChanged();

		await ValueChanged.InvokeAsync(Value);
	}
	

	private async Task HandleReset()
	{
		// A new object is created instead of clearing fields, so the parent receives a different
		// reference.
		Value = new() {Populated = false};

		this.StateHasChanged();

		await HandleSet();
	}
}
