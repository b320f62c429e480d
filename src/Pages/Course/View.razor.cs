/*
 * Shows one course, fetched by the page's Id, with its name as card title. Initialization goes to
 * the base DefaultUrlViewState; loadItem sets IsLoading around the fetch, then re-renders.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Course;

public partial class View : EditablePageBase<Rhodius.Domain.Course>
{

	bool firstSet;

	protected override async Task OnInitializedAsync() {
		await this.DefaultUrlViewState();
	}

	string getCardTitle()
	{
		// A model not yet loaded gives an empty title.
		return $"{model?.Name ?? ""}";
	}



	protected override async Task loadItem()
	{
		IsLoading = true;
		model = await Api.Course.Get(Id);
		IsLoading = false;
		StateHasChanged();
	}
}
