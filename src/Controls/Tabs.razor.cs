/*
 * Extends the shared tab container with flags for vertical layout and for showing lines.
 */
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public partial class Tabs : TabsBase
{
	[Parameter]
	public bool Vertical { get; set; }

	[Parameter]
	public bool ShowLines { get; set; }
}
