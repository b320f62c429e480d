/*
 * Shows users in the Herald role a paged list of awards at /Awards, inside a card titled Awards.
 * OnInitializedAsync awaits loadState and then loadData. loadData fetches one page of awards using
 * CurrentPage, FilterText and PageSize, stores it in items and requests a rerender. The card body,
 * the grid data provider and the pager all read items, so until the first fetch returns, only the
 * card shell is shown.
 */
namespace FENRADEX.MainWebsite.Web.Client.Pages.Hop
{

	using FENRADEX.MainWebsite.Web.Client.Controls;
	using FENRADEX.MainWebsite.Web.Client.Services;
	using FENRADEX.Rhodius.Domain;

	using GoLive.Blazor.Controls;

	using Havit.Blazor.Components.Web;
	using Havit.Blazor.Components.Web.Bootstrap;

	using Microsoft.AspNetCore.Authorization;
	using Microsoft.AspNetCore.Components;

	[Authorize( Roles = "Herald" )]
	[Route( "/Awards" )]
	public class ViewAwards : FilteredPageBase<Award>
	{
		/// <summary>
		/// The latest page returned by the API. It is null until the first loadData finishes, which
		/// keeps the card body hidden and the pager out of the tree.
		/// </summary>
		private PagedResponse<Award>? items;
		/// <summary>
		/// The integer arguments are render-tree sequence numbers that Blazor compares between
		/// renders, so each must stay unique and fixed for its position.
		/// </summary>
		protected override void BuildRenderTree( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder )
		{
			builder.OpenComponent<Card>( 0 );
			builder.AddComponentParameter( 1, "Title", "Awards" );
			builder.AddComponentParameter( 2, "BodyVisibilityCondition", ( Func<bool> )( () => items != null ) );
			builder.AddAttribute( 3, "ChildContent", ( Microsoft.AspNetCore.Components.RenderFragment )( ( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2 ) => {
				__builder2.OpenElement( 4, "div" );
				__builder2.OpenComponent<AutoRefreshingHxGrid<Award>>( 5 );
				__builder2.AddComponentParameter( 6, "Hover", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>( true ) );
				// The grid's request is ignored. The grid is always fed the page already held in
				// items, so paging and filtering come from the arguments loadData passes to the
				// API, not from the grid.
				__builder2.AddComponentParameter( 7, "DataProvider", ( GridDataProviderDelegate<Award> )( ( GridDataProviderRequest<Award> _ ) => FENRADEX.MainWebsite.Web.Client.Services.Grid.GetGridDataProvider2<Award>( items ) ) );
				__builder2.AddAttribute( 8, "Columns", ( Microsoft.AspNetCore.Components.RenderFragment )( ( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3 ) => {
					__builder3.OpenComponent<HxGridColumn<Award>>( 9 );
					__builder3.AddComponentParameter( 10, "HeaderText", "Name" );
					__builder3.AddComponentParameter( 11, "ItemTextSelector", ( Func<Award, string> )( ( Award e ) => e.Name ) );
					__builder3.CloseComponent();
					__builder3.AddMarkupContent( 12, "\r\n                    " );
					__builder3.OpenComponent<HxGridColumn<Award>>( 13 );
					__builder3.AddComponentParameter( 14, "HeaderText", "Points" );
					__builder3.AddComponentParameter( 15, "ItemTextSelector", ( Func<Award, string> )( ( Award e ) => e.Points.ToString() ) );
					__builder3.CloseComponent();
					__builder3.AddMarkupContent( 16, "\r\n                    " );
					__builder3.OpenComponent<HxGridColumn<Award>>( 17 );
					__builder3.AddComponentParameter( 18, "HeaderText", "Description" );
					__builder3.AddComponentParameter( 19, "ItemTextSelector", ( Func<Award, string> )( ( Award e ) => e.Description ) );
					__builder3.CloseComponent();
				} ) );
				__builder2.AddComponentReferenceCapture( 20, ( __value ) => {
#pragma warning disable CS8601 // Possible null reference assignment.
					// Stores the rendered grid in the inherited Grid member. It is only assigned
					// once the grid has rendered.
					Grid = (AutoRefreshingHxGrid<Award>)__value;
#pragma warning restore CS8601 // Possible null reference assignment.
				} );
				__builder2.CloseComponent();
				__builder2.CloseElement();
				// The pager takes items as its Result, so it is left out while items is null.
				if ( items != null )
				{
					__builder2.OpenComponent<Pager>( 21 );
					__builder2.AddComponentParameter( 22, "Result", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PagedResponse>( items ) );
					// This handler only assigns the chosen number to CurrentPage and returns it as
					// a completed task. It does not call loadData itself.
					__builder2.AddComponentParameter( 23, "PageChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int>>( Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>( this, ( Func<int, System.Threading.Tasks.Task> )( ( int i ) => Task.FromResult<int>(
										 CurrentPage = i
									 ) ) ) ) );
					__builder2.AddComponentParameter( 24, "NumberToShow", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>( 5 ) );
					__builder2.CloseComponent();
				}
			} ) );
			builder.AddComponentReferenceCapture( 25, ( __value ) => {
#pragma warning disable CS8601 // Possible null reference assignment.
				Card = (Card)__value;
#pragma warning restore CS8601 // Possible null reference assignment.
			} );
			builder.CloseComponent();
		}
#pragma warning disable 1591
		private Card? Card { get; set; }

#line default
#line hidden
	/// <summary>
	/// loadState is awaited first, so loadData reads CurrentPage, FilterText and PageSize only
	/// after it has finished.
	/// </summary>
	protected override async Task OnInitializedAsync()
		{
			await loadState();
			await loadData();
		}

		/// <summary>
		/// Awaits setState before fetching. It then replaces items and calls StateHasChanged so the
		/// card, grid and pager rerender from the new page.
		/// </summary>
		public override async Task loadData()
		{
			 await setState();
			items = await Api.Award.GetPaged(CurrentPage, FilterText, PageSize);
			StateHasChanged();
		}
	}
}
