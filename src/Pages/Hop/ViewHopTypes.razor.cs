/*
 * Shows users in the Herald role a paged list of hop types at /HopTypes, with Name and Description
 * columns inside a card. Initialization awaits loadState and then loadData. loadData fetches a
 * page of hop types for CurrentPage, FilterText and PageSize into items and requests a rerender.
 * Until items is set, the card body and the pager stay hidden.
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
	[Route("/HopTypes")]
	public class ViewHopTypes : FilteredPageBase<HopType>
	{
		/// <summary>
		/// Holds the most recently fetched page of hop types, or null before the first load
		/// completes.
		/// </summary>
		private PagedResponse<HopType>? items;
		/// <summary>
		/// Each integer is a Blazor render-tree sequence number and must stay unique and unchanged
		/// for its position so that renders diff correctly.
		/// </summary>
		protected override void BuildRenderTree( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder )
		{
			builder.OpenComponent<Card>( 0 );
			builder.AddComponentParameter( 1, "Title", "Hop types" );
			builder.AddComponentParameter( 2, "BodyVisibilityCondition", ( Func<bool> )( () => items != null ) );
			builder.AddAttribute( 3, "ChildContent", ( Microsoft.AspNetCore.Components.RenderFragment )( ( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2 ) => {
				__builder2.OpenElement( 4, "div" );
				__builder2.OpenComponent<AutoRefreshingHxGrid<HopType>>( 5 );
				__builder2.AddComponentParameter( 6, "Hover", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>( true ) );
				// The request r is unused. The grid always receives the current contents of items,
				// whatever page or sort it asks for.
				__builder2.AddComponentParameter( 7, "DataProvider", ( GridDataProviderDelegate<HopType> )( ( GridDataProviderRequest<HopType> r ) => FENRADEX.MainWebsite.Web.Client.Services.Grid.GetGridDataProvider2<HopType>( items ) ) );
				__builder2.AddAttribute( 8, "Columns", ( Microsoft.AspNetCore.Components.RenderFragment )( ( Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3 ) => {
					__builder3.OpenComponent<HxGridColumn<HopType>>( 9 );
					__builder3.AddComponentParameter( 10, "HeaderText", "Name" );
					__builder3.AddComponentParameter( 11, "ItemTextSelector", ( Func<HopType, string> )( ( HopType e ) => e.Name ) );
					__builder3.CloseComponent();
					__builder3.AddMarkupContent( 12, "\r\n\t\t\t\t\t" );
					__builder3.OpenComponent<HxGridColumn<HopType>>( 13 );
					__builder3.AddComponentParameter( 14, "HeaderText", "Description" );
					__builder3.AddComponentParameter( 15, "ItemTextSelector", ( Func<HopType, string> )( ( HopType e ) => e.Description ) );
					__builder3.CloseComponent();
				} ) );
				__builder2.AddComponentReferenceCapture( 16, ( __value ) => {
#pragma warning disable CS8601 // Possible null reference assignment.
					// Assigns the inherited Grid member once the grid component has rendered.
					Grid = (AutoRefreshingHxGrid<HopType>)__value;
#pragma warning restore CS8601 // Possible null reference assignment.
				} );
				__builder2.CloseComponent();
				__builder2.CloseElement();
				// With no result yet, the pager has nothing to take as its Result, so it is
				// skipped.
				if ( items != null )
				{
					__builder2.OpenComponent<Pager>( 17 );
					__builder2.AddComponentParameter( 18, "Result", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PagedResponse>( items ) );
					// Selecting a page only sets CurrentPage to i. No fetch happens in this
					// handler.
					__builder2.AddComponentParameter( 19, "PageChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int>>( Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>( this, ( Func<int, System.Threading.Tasks.Task> )( ( int i ) => Task.FromResult<int>(
										 CurrentPage = i
									 ) ) ) ) );
					__builder2.AddComponentParameter( 20, "NumberToShow", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>( 5 ) );
					__builder2.CloseComponent();
				}
			} ) );
			builder.AddComponentReferenceCapture( 21, ( __value ) => {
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
	/// Awaiting loadState before loadData means the first fetch uses whatever CurrentPage,
	/// FilterText and PageSize hold after loadState has run.
	/// </summary>
	protected override async Task OnInitializedAsync()
		{
			await loadState();
			await loadData();
		}

		public override async Task loadData()
		{
			 await setState();
			// setState has already been awaited. The returned page replaces items, and
			// StateHasChanged then rerenders the card, grid and pager.
			items = await Api.HopType.GetPaged(CurrentPage, FilterText, PageSize);
			StateHasChanged();
		}
	}
}
