/*
 * Shows a button labelled with the number of supplied differences, and opens a modal when the
 * button is clicked.
 */
using GoLive.AnyDiff;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public partial class ShowFormChanges
{
	[Parameter]
	public ICollection<Difference> Differences { get; set; }

	[Parameter(CaptureUnmatchedValues = true)]
	public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

	private HxModal xlModal;

	private async Task handleOnClick()
	{
		await xlModal.ShowAsync();
	}

	private string GetButtonText()
	{
		// A null or empty Differences both yield 0, so with the default DisplayText three
		// differences read "Show Changes (3)".
		return string.Format(DisplayText, Differences?.Count > 0 ? Differences.Count.ToString() : 0.ToString());
	}

	/// <summary>
	/// Format string whose {0} receives the difference count.
	/// </summary>
	[Parameter]
	public string DisplayText { get; set; } = "Show Changes ({0})";

	[Parameter]
	public ThemeColor ButtonColour { get; set; } = ThemeColor.Secondary;
}
