/*
 * A Blazor admin page, open only to the Recruitment role, that lists hops in a paged grid with a
 * search box, add and refresh buttons, and per-row action buttons. On start it reads the
 * authentication state, calls loadState, then calls loadData. loadData calls setState, fetches one
 * page through Api.Hop.GetPaged using CurrentPage, FilterText and PageSize, stores it in items,
 * and asks the grid to refresh. The grid never queries the API itself: its data provider wraps
 * whatever items loadData last stored. Delete and advertise actions confirm through a message box,
 * call the API, show an alert and reload. authState is read during rendering to decide whether the
 * Complete AAR button appears.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using GoLive.Blazor.Controls;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;


namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Hop;
/// <summary>
/// The route attribute maps this component to the admin hop list. The Authorize attribute limits it
/// to users in the Recruitment role.
/// </summary>
[Route("/Admin/Hop")]
[Authorize(Roles = "Recruitment")]
public class Index : FilteredPageBase<Rhodius.Domain.Hop>
{
    /// <summary>
    /// Holds the page of hops from the last GetPaged call. It stays null until the first load
    /// finishes, and while it is null the card body is hidden and no pager is rendered.
    /// </summary>
    private PagedResponse<Rhodius.Domain.Hop> items;
    [Inject] public AuthenticationStateProvider AuthStateProvider { get; set; }
    private Controls.Card? Card { get; set; }
    /// <summary>
    /// Assigned once, before the first loadData call. Grid rows only come from items, which
    /// loadData fills afterwards, so the row buttons can read this.
    /// </summary>
    private AuthenticationState authState;

    /// <summary>
    /// The order matters. The authentication state is needed by the row rendering, and loadState
    /// runs before loadData, so any paging or filter values it sets are in place for the first
    /// fetch.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        authState = await AuthStateProvider.GetAuthenticationStateAsync();
        await loadState();
        await loadData();
    }
    /// <summary>
    /// Used for the first load, after a delete or an advertise, and by the refresh button. Grid is
    /// null on the first call, because its reference is only captured once the grid has rendered.
    /// The null check skips the refresh then, and the grid reads items when it first asks its data
    /// provider.
    /// </summary>
    public override async Task loadData()
    {
        await setState();
        // The fetch uses the current page number, the search text and the page size together. For
        // example, page 2 with filter "night" requests only the second page of hops matching that
        // text.
        items = await Api.Hop.GetPaged(CurrentPage, FilterText, PageSize);
        // RefreshDataAsync makes the grid call its DataProvider again, which now returns the new
        // items.
        if (Grid != null) await Grid.RefreshDataAsync();
        // Re-renders so the card body condition and the pager pick up the new items.
        StateHasChanged();
    }

    /// <summary>
    /// Does nothing if the user cancels. If Api.Hop.Delete throws, the exception propagates, so
    /// neither the success alert nor the reload runs.
    /// </summary>
    private async Task handleDelete(Rhodius.Domain.Hop context)
    {
        var confirm = await MessageBox.ConfirmAsync("Confirm", $"Are you sure you want to delete {context.Title}?");
        if (confirm)
        {
            await Api.Hop.Delete(context.Id);
            ShowAlert(AlertSuccess, "Item Removed");
            // Reloads so the deleted row disappears and the pager reflects the new total.
            await loadData();
        }
    }

    /// <summary>
    /// Follows the same confirm, call, alert and reload pattern as handleDelete, with the hop's Id
    /// passed to AdvertiseHop. A thrown exception skips the alert and the reload.
    /// </summary>
    private async Task handleAdvertiseHop(Rhodius.Domain.Hop context)
    {
        var confirm = await MessageBox.ConfirmAsync("Confirm", $"Do you want to advertise the hop {context.Title}?");
        if (confirm)
        {
            await Api.Hop.AdvertiseHop(context.Id);
            ShowAlert(AlertSuccess, "Hop Advertised!");
            await loadData();
        }
    }

    /// <summary>
    /// Builds a Card titled "Hops". Its RightContent holds the search box and the add and refresh
    /// buttons, and its ChildContent holds the grid and, once data exists, the pager.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Controls.Card>(0);
        __builder.AddComponentParameter(1, "Title", "Hops");
        // Passed as a Func so the card checks items each time it renders, rather than once when
        // the page is built.
        __builder.AddComponentParameter(2, "BodyVisibilityCondition", (System.Func<bool>)(() => items != null));
        __builder.AddAttribute(3, "RightContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
            __builder2.OpenElement(4, "div");
            __builder2.AddAttribute(5, "class", "input-group input-group-sm");
            __builder2.OpenComponent<GoLive.Blazor.Controls.Forms.DebounceTextBox>(6);
            // The debounced text box writes its value straight into FilterText. loadData passes
            // FilterText to GetPaged as the search filter.
            __builder2.AddComponentParameter(7, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, ((System.Action<string>)((string s) => FilterText = s)))));
            __builder2.AddComponentParameter(8, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(FilterText));
            __builder2.AddComponentParameter(9, "class", "form-control form-control-sm pull-right");
            __builder2.AddComponentParameter(10, "placeholder", "Search");
            __builder2.AddComponentParameter(11, "aria-controls", "order-listing");
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(12, "\r\n            ");
            __builder2.OpenElement(13, "button");
            __builder2.AddAttribute(14, "type", "button");
            __builder2.AddAttribute(15, "class", "input-group-text btn btn-sm btn-primary");
            // Navigates to the add-hop page through the PageRoutes helper, passing the
            // NavigationManager.
            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(16, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ((System.Action)(() => PageRoutes.Admin_Hop_Add(NavigationManager)))));
            __builder2.AddAttribute(17, "title", "Add New");
            __builder2.AddMarkupContent(18, "<i class=\"fa fa-plus\"></i>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(19, "\r\n            ");
            __builder2.OpenElement(20, "button");
            __builder2.AddAttribute(21, "type", "button");
            __builder2.AddAttribute(22, "class", "btn btn-outline-secondary btn-sm");
            // Refetches the current page with the current filter, which also refreshes the grid
            // and re-renders.
            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(23, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ((System.Func<Task>)(async () => { await loadData(); }))));
            __builder2.AddAttribute(24, "title", "Refresh Data");
            __builder2.AddMarkupContent(25, "<i class=\"fa fa-refresh\"></i>");
            __builder2.CloseElement();
            __builder2.CloseElement();
        }));
        __builder.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
            __builder2.OpenElement(27, "div");
            __builder2.OpenComponent<HxGrid<FENRADEX.Rhodius.Domain.Hop>>(28);
            __builder2.AddComponentParameter(29, "Hover", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<bool>>(true));
            // The grid's request argument is ignored, so any paging or sorting the grid asks for
            // does not trigger a fetch. It always receives the page held in items, and paging is
            // driven by the Pager and loadData instead.
            __builder2.AddComponentParameter(30, "DataProvider", new Havit.Blazor.Components.Web.Bootstrap.GridDataProviderDelegate<FENRADEX.Rhodius.Domain.Hop>(_ => Task.FromResult(GetGridDataProvider(items))));
            __builder2.AddAttribute(31, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) => {
                __builder3.OpenComponent<HxGridColumn<FENRADEX.Rhodius.Domain.Hop>>(32);
                __builder3.AddComponentParameter(33, "HeaderText", "Title");
                __builder3.AddComponentParameter(34, "ItemTextSelector", ((System.Func<FENRADEX.Rhodius.Domain.Hop, string>)((FENRADEX.Rhodius.Domain.Hop e) => e.Title)));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(35, "\r\n                    ");
                __builder3.OpenComponent<HxGridColumn<FENRADEX.Rhodius.Domain.Hop>>(36);
                __builder3.AddComponentParameter(37, "HeaderText", "Date / Time");
                // Humanizer's Humanize(true) treats HopDateTime as UTC and renders relative text,
                // such as "2 hours ago" or "in 3 days".
                __builder3.AddComponentParameter(38, "ItemTextSelector", ((System.Func<FENRADEX.Rhodius.Domain.Hop, string>)((FENRADEX.Rhodius.Domain.Hop e) => e.HopDateTime.Humanize(true))));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(39, "\r\n                    ");
                __builder3.OpenComponent<HxGridColumn<FENRADEX.Rhodius.Domain.Hop>>(40);
                __builder3.AddComponentParameter(41, "ItemTemplate", ((Microsoft.AspNetCore.Components.RenderFragment<FENRADEX.Rhodius.Domain.Hop>)((FENRADEX.Rhodius.Domain.Hop item) => (__builder4) => {
                    __builder4.OpenComponent<HxButtonGroup>(42);
                    __builder4.AddComponentParameter(43, "CssClass", "float-right");
                    __builder4.AddAttribute(44, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5) => {
                        // Hops whose time has passed get AAR-related buttons. For a hop one hour
                        // ago with neither AAR flag set, both Edit Attendees and Submit AAR
                        // appear. Once the AAR is started, only Submit AAR remains until it is
                        // finished.
                        if (item.HopDateTime <= DateTime.UtcNow)
                        {
                            if (!item.AARSubmitStarted)
                            {

                                __builder5.OpenComponent<HxButton>(45);
                                __builder5.AddComponentParameter(46, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.IconBase>(BootstrapIcon.PersonAdd));
                                __builder5.AddComponentParameter(47, "CssClass", "btn-secondary btn-sm");
                                __builder5.AddComponentParameter(48, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ((System.Action)(() => PageRoutes.Admin_Hop_EditAttendees(NavigationManager, item.Id))))));
                                __builder5.AddComponentParameter(49, "Tooltip", "Edit Attendees");
                                __builder5.AddAttribute(50, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) => {
                                    __builder6.AddContent(51, "Edit Attendees");
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            // Independent of the started check above, so Submit AAR keeps showing
                            // for a started but unfinished AAR.
                            if (!item.AARSubmitFinished)
                            {

                                __builder5.OpenComponent<HxButton>(52);
                                __builder5.AddComponentParameter(53, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.IconBase>(BootstrapIcon.SendFill));
                                __builder5.AddComponentParameter(54, "CssClass", "btn-light btn-sm");
                                __builder5.AddComponentParameter(55, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ((System.Action)(() => PageRoutes.Admin_Hop_SubmitAAR(NavigationManager, item.Id))))));
                                __builder5.AddComponentParameter(56, "Tooltip", "Submit AAR");
                                __builder5.AddAttribute(57, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) => {
                                    __builder6.AddContent(58, "Submit AAR");
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                        }
                        // Once the AAR is finished, the complete-and-issue-points button appears
                        // only while CompanyCommanderReviewed has no value and the current user is
                        // in the Recruitment role. A finished AAR with a review value shows no AAR
                        // button.
                        if (item.AARSubmitFinished)
                        {
                            if (!item.CompanyCommanderReviewed.HasValue &&
                            authState.User.IsInRole("Recruitment"))
                            {
                                __builder5.OpenComponent<HxButton>(59);
                                __builder5.AddComponentParameter(60, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.IconBase>(BootstrapIcon.SendFill));
                                __builder5.AddComponentParameter(61, "CssClass", "btn-warning btn-sm");
                                __builder5.AddComponentParameter(62, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ((System.Action)(() => PageRoutes.Admin_Hop_CompleteAAR(NavigationManager, item.Id))))));
                                __builder5.AddComponentParameter(63, "Tooltip", "Complete AAR & issue points");
                                __builder5.AddAttribute(64, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) => {
                                    __builder6.AddContent(65, "Complete AAR & issue points");
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                        }
                        // Upcoming hops can be advertised. Because this uses >= and the block
                        // above uses <=, a hop whose time equals DateTime.UtcNow at render time
                        // matches both blocks. The comparison treats HopDateTime as UTC.
                        if (item.HopDateTime >= DateTime.UtcNow)
                        {

                            __builder5.OpenComponent<HxButton>(66);
                            __builder5.AddComponentParameter(67, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.IconBase>(BootstrapIcon.BadgeAdFill));
                            __builder5.AddComponentParameter(68, "CssClass", "btn-secondary btn-sm");
                            // Routes through handleAdvertiseHop, so the user must confirm before
                            // the API is called and the list reloads.
                            __builder5.AddComponentParameter(69, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => handleAdvertiseHop(item))));
                            __builder5.AddComponentParameter(70, "Tooltip", "Advertise Hop");
                            __builder5.AddAttribute(71, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder6) => {
                                __builder6.AddContent(72, "Advertise Hop");
                            }
                            ));
                            __builder5.CloseComponent();
                        }

                        // The View, Edit and Delete buttons are rendered for every row, whatever
                        // the hop's time or AAR state.
                        __builder5.OpenComponent<HxButton>(73);
                        __builder5.AddComponentParameter(74, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.IconBase>(BootstrapIcon.EyeFill));
                        __builder5.AddComponentParameter(75, "CssClass", "btn-primary btn-sm");
                        __builder5.AddComponentParameter(76, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ((System.Action)(() => PageRoutes.Admin_Hop_View(NavigationManager, item.Id))))));
                        __builder5.AddComponentParameter(77, "Tooltip", "View");
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(78, "\r\n\t\t\t\t\t\t\t\t");

                        __builder5.OpenComponent<HxButton>(79);
                        __builder5.AddComponentParameter(80, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.IconBase>(BootstrapIcon.Pencil));
                        __builder5.AddComponentParameter(81, "CssClass", "btn-warning btn-sm");
                        __builder5.AddComponentParameter(82, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ((System.Action)(() => PageRoutes.Admin_Hop_Edit(NavigationManager, item.Id))))));
                        __builder5.AddComponentParameter(83, "Tooltip", "Edit");
                        __builder5.CloseComponent();
                        __builder5.AddMarkupContent(84, "\r\n\t\t\t\t\t\t\t\t");

                        __builder5.OpenComponent<HxButton>(85);
                        __builder5.AddComponentParameter(86, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Havit.Blazor.Components.Web.IconBase>(BootstrapIcon.Trash3));
                        __builder5.AddComponentParameter(87, "CssClass", "btn-danger btn-sm");
                        // Deletion goes through handleDelete, so it asks for confirmation and then
                        // reloads the list.
                        __builder5.AddComponentParameter(88, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async (Microsoft.AspNetCore.Components.Web.MouseEventArgs _) => { await handleDelete(item); })));
                        __builder5.AddComponentParameter(89, "Tooltip", "Delete");
                        __builder5.CloseComponent();
                    }
                    ));
                    __builder4.CloseComponent();
                }
                )));
                __builder3.CloseComponent();
            }
            ));
            // Captures the grid instance so loadData can call RefreshDataAsync on it. The capture
            // only happens after the grid has rendered.
            __builder2.AddComponentReferenceCapture(90, (__value) => {
                Grid = (Havit.Blazor.Components.Web.Bootstrap.HxGrid<FENRADEX.Rhodius.Domain.Hop>)__value;
            }
            );
            __builder2.CloseComponent();
            __builder2.CloseElement();
            // The pager needs the paged result, so it is only rendered once items has been loaded.
            if(items != null){

            __builder2.OpenComponent<Controls.Pager>(91);
            __builder2.AddComponentParameter(92, "Result", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GoLive.Blazor.Controls.PagedResponse>(items));
                // Only records the chosen page number in CurrentPage and returns a completed task.
                // GetPaged reads CurrentPage on the next loadData.
                __builder2.AddComponentParameter(93, "PageChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, (System.Func<int, Task>)(i => Task.FromResult(CurrentPage = i)))));
                __builder2.AddComponentParameter(94, "NumberToShow", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(5));
                __builder2.CloseComponent();
            }
        }
        ));
        // Keeps a reference to the rendered Card component in the Card property.
        __builder.AddComponentReferenceCapture(95, (__value) => {
            Card = (FENRADEX.MainWebsite.Web.Client.Controls.Card)__value;
        }
        );
        __builder.CloseComponent();
    }
}
