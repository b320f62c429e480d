using System.Linq.Expressions;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Abstractions;
using GoLive.Saturn.Data.Entities;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.MainWebsite.Web.Shared;
using Microsoft.AspNetCore.WebUtilities;
using System.Timers;
using Microsoft.AspNetCore.Http;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.AfterActionReport;

[Authorize(Roles = "Recruitment")]
[Route("/Admin/AfterActionReport/View/{Id}")]
public partial class Form : EditablePageBase<Rhodius.Domain.AfterActionReport>
{
	protected override async Task OnInitializedAsync()
	{
		await DefaultUrlViewState();
	}

	private string getCardTitle()
	{
		// Null-conditionals keep the title renderable before model loads.
		return $"Viewing After action report \"{model?.Hop?.Item?.Title}\"";
	}

	/// <summary>
	/// Loads the report for the route Id into model; IsLoading stays true until the fetch returns so
	/// the form shows its loader. StateHasChanged is called explicitly so the nomination grid,
	/// gated on model being non-null, renders.
	/// </summary>
	protected override async Task loadItem()
	{
		IsLoading = true;
		model = await Api.AfterActionReport.Get(Id );
		IsLoading = false;
		StateHasChanged();
	}

	/// <summary>
	/// Empty body: submitting the form saves nothing.
	/// </summary>
	private async Task HandleValidSubmit()
	{
		
	}
}
