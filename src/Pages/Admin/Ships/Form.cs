/*
 * Renders one page that adds, edits or views a Ship, and the Authorize attribute limits it to the
 * Recruitment role. OnInitializedAsync hands start-up to DefaultUrlViewState in EditablePageBase.
 * Base-class State and Disabled then pick the card title, enable or lock every input, and show or
 * hide Save. loadItem fills the shared model field from Api.Ship.Get(Id), and each input binds to
 * one Ship property through a value, a write-back callback and a property expression. A valid
 * submit saves model through Api.Ship, shows a success alert and calls PageRoutes.Admin_Ship with
 * the NavigationManager.
 */
using FENRADEX.MainWebsite.Web.Client.Controls;
using FENRADEX.MainWebsite.Web.Client.Services;
using FENRADEX.Rhodius.Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Ships;

/// <summary>
/// The role requirement covers all three routes, including read-only View; Add has no Id segment,
/// while Edit and View take Id from the URL.
/// </summary>
[Authorize(Roles = "Recruitment")]
[Route("/Admin/Ship/Add")]
[Route("/Admin/Ship/Edit/{Id}")]
[Route("/Admin/Ship/View/{Id}")]
public class Form : EditablePageBase<Ship>
{
	/// <inheritdoc />
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The Card instance is also captured into the Card member by the reference capture at
		// sequence 67.
		__builder.OpenComponent<Card>(0);
		// getCardTitle is re-evaluated on every render, so once loadItem sets model the title
		// picks up the loaded ship's name.
		__builder.AddComponentParameter(1, "Title", getCardTitle());
		__builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
			__builder2.OpenComponent<ConditionalEditForm>(3);
			// model is passed as the form model; it must be non-null when the field bindings
			// below read its properties.
			__builder2.AddComponentParameter(4, "Model", model);
			// The callback's receiver is this page, so after HandleValidSubmit's task finishes
			// Blazor re-renders the page; it only fires after the form's validation succeeds.
			__builder2.AddComponentParameter(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(HandleValidSubmit)));
			__builder2.AddComponentParameter(6, "UseTabLoader", true);
			// IsLoading is the flag loadItem sets true before fetching and false after, so the
			// form's loader tracks the fetch.
			__builder2.AddComponentParameter(7, "IsLoading", IsLoading);
			// The body receives the form's EditContext as context; the validators below register
			// against that same context.
			__builder2.AddAttribute(8, "ChildContent", (RenderFragment<EditContext>)((context) => (__builder3) => {
				// DataAnnotationsValidator runs the validation attributes on Ship against the
				// EditContext, and a failing rule blocks OnValidSubmit; ValidationSummary then
				// lists the messages.
				__builder3.OpenComponent<DataAnnotationsValidator>(9);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(10, "\r\n        ");
				__builder3.OpenComponent<ValidationSummary>(11);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(12, "\r\n\r\n        ");
				__builder3.OpenComponent<RowInputText>(13);
				__builder3.AddComponentParameter(14, "Label", "Name");
				// Enabled takes a nullable bool, and this page always passes an explicit true or
				// false from !Disabled, so every field locks together when Disabled is true.
				__builder3.AddComponentParameter(15, "Enabled", (bool?)(!Disabled));
				__builder3.AddComponentParameter(16, "Value", model.Name);
				// Two-way binding: the callback writes edits back into model, and the current
				// value is passed so the callback is typed to it.
				__builder3.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.CreateInferred(this, (string __value) => model.Name = __value, model.Name));
				// ValueExpression points validation messages at model.Name; GetProperty throws
				// if the property is renamed on Ship without updating this binding.
				__builder3.AddComponentParameter(18, "ValueExpression", global::System.Linq.Expressions.Expression.Lambda<global::System.Func<string>>(global::System.Linq.Expressions.Expression.Property(global::System.Linq.Expressions.Expression.Field(global::System.Linq.Expressions.Expression.Constant(this, typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>)), typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>).GetField("model", (global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance) | global::System.Reflection.BindingFlags.FlattenHierarchy)), typeof(global::FENRADEX.Rhodius.Domain.Ship).GetProperty("Name") ?? throw new global::System.InvalidOperationException("Cannot parse an expression with a null property.")), global::System.Array.Empty<global::System.Linq.Expressions.ParameterExpression>()));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(19, "\r\n        ");
				__builder3.OpenComponent<RowInputText>(20);
				__builder3.AddComponentParameter(21, "Label", "Manufacturer");
				__builder3.AddComponentParameter(22, "Enabled", (bool?)(!Disabled));
				__builder3.AddComponentParameter(23, "Value", model.Manufacturer);
				__builder3.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.CreateInferred(this, (string __value) => model.Manufacturer = __value, model.Manufacturer));
				__builder3.AddComponentParameter(25, "ValueExpression", global::System.Linq.Expressions.Expression.Lambda<global::System.Func<string>>(global::System.Linq.Expressions.Expression.Property(global::System.Linq.Expressions.Expression.Field(global::System.Linq.Expressions.Expression.Constant(this, typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>)), typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>).GetField("model", (global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance) | global::System.Reflection.BindingFlags.FlattenHierarchy)), typeof(global::FENRADEX.Rhodius.Domain.Ship).GetProperty("Manufacturer") ?? throw new global::System.InvalidOperationException("Cannot parse an expression with a null property.")), global::System.Array.Empty<global::System.Linq.Expressions.ParameterExpression>()));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(26, "\r\n        ");
				__builder3.OpenComponent<RowInputText>(27);
				__builder3.AddComponentParameter(28, "Label", "Role");
				__builder3.AddComponentParameter(29, "Enabled", (bool?)(!Disabled));
				__builder3.AddComponentParameter(30, "Value", model.Role);
				__builder3.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.CreateInferred(this, (string __value) => model.Role = __value, model.Role));
				__builder3.AddComponentParameter(32, "ValueExpression", global::System.Linq.Expressions.Expression.Lambda<global::System.Func<string>>(global::System.Linq.Expressions.Expression.Property(global::System.Linq.Expressions.Expression.Field(global::System.Linq.Expressions.Expression.Constant(this, typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>)), typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>).GetField("model", (global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance) | global::System.Reflection.BindingFlags.FlattenHierarchy)), typeof(global::FENRADEX.Rhodius.Domain.Ship).GetProperty("Role") ?? throw new global::System.InvalidOperationException("Cannot parse an expression with a null property.")), global::System.Array.Empty<global::System.Linq.Expressions.ParameterExpression>()));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(33, "\r\n        ");
				// The decimal type argument must match Ship.SCU, because the same type appears in
				// the ValueChanged lambda and in the Func<decimal> of the ValueExpression below.
				__builder3.OpenComponent<RowInputNumber<decimal>>(34);
				__builder3.AddComponentParameter(35, "Label", "SCU");
				__builder3.AddComponentParameter(36, "Enabled", (bool?)(!Disabled));
				__builder3.AddComponentParameter(37, "Value", model.SCU);
				__builder3.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.CreateInferred(this, (decimal __value) => model.SCU = __value, model.SCU));
				__builder3.AddComponentParameter(39, "ValueExpression", global::System.Linq.Expressions.Expression.Lambda<global::System.Func<decimal>>(global::System.Linq.Expressions.Expression.Property(global::System.Linq.Expressions.Expression.Field(global::System.Linq.Expressions.Expression.Constant(this, typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>)), typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>).GetField("model", (global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance) | global::System.Reflection.BindingFlags.FlattenHierarchy)), typeof(global::FENRADEX.Rhodius.Domain.Ship).GetProperty("SCU") ?? throw new global::System.InvalidOperationException("Cannot parse an expression with a null property.")), global::System.Array.Empty<global::System.Linq.Expressions.ParameterExpression>()));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(40, "\r\n        ");
				__builder3.OpenComponent<RowInputText>(41);
				__builder3.AddComponentParameter(42, "Label", "Crew");
				__builder3.AddComponentParameter(43, "Enabled", (bool?)(!Disabled));
				__builder3.AddComponentParameter(44, "Value", model.Crew);
				__builder3.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.CreateInferred(this, (string __value) => model.Crew = __value, model.Crew));
				__builder3.AddComponentParameter(46, "ValueExpression", global::System.Linq.Expressions.Expression.Lambda<global::System.Func<string>>(global::System.Linq.Expressions.Expression.Property(global::System.Linq.Expressions.Expression.Field(global::System.Linq.Expressions.Expression.Constant(this, typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>)), typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>).GetField("model", (global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance) | global::System.Reflection.BindingFlags.FlattenHierarchy)), typeof(global::FENRADEX.Rhodius.Domain.Ship).GetProperty("Crew") ?? throw new global::System.InvalidOperationException("Cannot parse an expression with a null property.")), global::System.Array.Empty<global::System.Linq.Expressions.ParameterExpression>()));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(47, "\r\n        ");
				// Mining uses a select whose item type and value type are both bool, rather than a
				// checkbox.
				__builder3.OpenComponent<RowInputSelect<bool, bool>>(48);
				__builder3.AddComponentParameter(49, "Label", "Mining");
				__builder3.AddComponentParameter(50, "Enabled", (bool?)(!Disabled));
				// Mining offers exactly the two values true and false; the select shows whichever
				// matches model.Mining.
				__builder3.AddComponentParameter(51, "Data", new[]{true, false});
				// data-style is passed through as an ordinary parameter with the value
				// "btn-highlight", the same as on the Stealth select.
				__builder3.AddComponentParameter(52, "data-style", "btn-highlight");
				__builder3.AddComponentParameter(53, "Value", model.Mining);
				__builder3.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.CreateInferred(this, (bool __value) => model.Mining = __value, model.Mining));
				__builder3.AddComponentParameter(55, "ValueExpression", global::System.Linq.Expressions.Expression.Lambda<global::System.Func<bool>>(global::System.Linq.Expressions.Expression.Property(global::System.Linq.Expressions.Expression.Field(global::System.Linq.Expressions.Expression.Constant(this, typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>)), typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>).GetField("model", (global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance) | global::System.Reflection.BindingFlags.FlattenHierarchy)), typeof(global::FENRADEX.Rhodius.Domain.Ship).GetProperty("Mining") ?? throw new global::System.InvalidOperationException("Cannot parse an expression with a null property.")), global::System.Array.Empty<global::System.Linq.Expressions.ParameterExpression>()));
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(56, "\r\n        ");
				__builder3.OpenComponent<RowInputSelect<bool, bool>>(57);
				__builder3.AddComponentParameter(58, "Label", "Stealth");
				__builder3.AddComponentParameter(59, "Enabled", (bool?)(!Disabled));
				// Stealth gets the same two-item list as Mining, so its select also offers true
				// then false.
				__builder3.AddComponentParameter(60, "Data", new[]{true, false});
				__builder3.AddComponentParameter(61, "data-style", "btn-highlight");
				__builder3.AddComponentParameter(62, "Value", model.Stealth);
				__builder3.AddComponentParameter(63, "ValueChanged", EventCallback.Factory.CreateInferred(this, (bool __value) => model.Stealth = __value, model.Stealth));
				__builder3.AddComponentParameter(64, "ValueExpression", global::System.Linq.Expressions.Expression.Lambda<global::System.Func<bool>>(global::System.Linq.Expressions.Expression.Property(global::System.Linq.Expressions.Expression.Field(global::System.Linq.Expressions.Expression.Constant(this, typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>)), typeof(global::FENRADEX.MainWebsite.Web.Client.Services.EditablePageBase<global::FENRADEX.Rhodius.Domain.Ship>).GetField("model", (global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance) | global::System.Reflection.BindingFlags.FlattenHierarchy)), typeof(global::FENRADEX.Rhodius.Domain.Ship).GetProperty("Stealth") ?? throw new global::System.InvalidOperationException("Cannot parse an expression with a null property.")), global::System.Array.Empty<global::System.Linq.Expressions.ParameterExpression>()));
				__builder3.CloseComponent();
				// With Disabled true the form gets no submit button, so the page only displays the
				// ship and its fields cannot trigger HandleValidSubmit from a button.
				if (!Disabled) {
					// A submit-type button makes the form run validation; only a valid result
					// reaches OnValidSubmit.
					__builder3.AddMarkupContent(65, "<div class=\"float-right ml-auto\"><button type=\"submit\" class=\"btn btn-primary float-end\">Save</button></div>");
				}
			}));
			// Blazor sets editForm after the form has rendered, so it is null during the first
			// BuildRenderTree pass and only usable from later code.
			__builder2.AddComponentReferenceCapture(66, (__value) => {
				editForm = (ConditionalEditForm)__value;
			});
			__builder2.CloseComponent();
		}));
		// Card is assigned the same way as editForm, after the first render, and stays null until
		// then.
		__builder.AddComponentReferenceCapture(67, (__value) => {
			Card = (Card)__value;
		});
		__builder.CloseComponent();
	}

	/// <inheritdoc />
	protected override async Task OnInitializedAsync()
	{
		// All start-up work is delegated to the base class; this page adds nothing before or after
		// it.
		await DefaultUrlViewState();
	}

	/// <summary>
	/// model?.Name keeps the title from throwing before model is set, for example giving Viewing
	/// Ship "" before the load finishes. The switch has no discard arm, so any State value other
	/// than View, Edit or Add throws SwitchExpressionException during render.
	/// </summary>
	private string getCardTitle() => State switch
	{
		ViewState.View => $"Viewing Ship \"{model?.Name}\"",
		ViewState.Edit => $"Editing Ship \"{model?.Name}\"",
		ViewState.Add => "Adding Ship"
	};

	/// <inheritdoc />
	protected override async Task loadItem()
	{
		// Setting the flag before the await means any render during the fetch sees IsLoading true
		// and shows the form's loader.
		IsLoading = true;
		// Id comes from the Edit or View route segment. The fetched Ship replaces model, so the
		// inputs and title read the new object on the next render.
		model = await Api.Ship.Get(Id);
		IsLoading   = false;
		// Requests a re-render so the loaded values and IsLoading false reach the form and the
		// card title.
		StateHasChanged();
	}

	/// <summary>
	/// Runs only after DataAnnotationsValidator accepts the model. Save is awaited first, so an
	/// exception from it stops the method before the alert and the navigation.
	/// </summary>
	private async Task HandleValidSubmit()
	{
		await Api.Ship.Save(model);

		// The alert is raised only after Save has completed and comes before the navigation call.
		ShowAlert(AlertSuccess, "Item Saved", "Saved", true, 5);

		// return to list
		PageRoutes.Admin_Ship(NavigationManager);

	}
}
