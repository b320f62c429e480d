using Microsoft.JSInterop;

namespace FENRADEX.MainWebsite.Web.Client;

/// <summary>
/// Extension methods on IJSRuntime that call functions under window.blazorInterop. Each function
/// has two forms: the VoidAsync form discards any value the script returns, and the generic Async
/// form deserializes that value into T.
/// </summary>
public static class JSInterop
{
	/// <summary>
	/// This property returns the same path text that the methods below pass as a literal. Renaming
	/// the script function means changing both places, or the property and the calls will point at
	/// different functions.
	/// </summary>
	public static string _window_blazorInterop_showModal => "window.blazorInterop.showModal";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.showModal")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="dialogId">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task showModalVoidAsync(this IJSRuntime JSRuntime, object dialogId)
	{
		// dialogId is serialized to JSON by the runtime before it reaches the script. It is typed
		// as object, so any serializable value is accepted, and a mismatch only shows up in the
		// browser.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.showModal", dialogId);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.showModal").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="dialogId">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> showModalAsync<T>(this IJSRuntime JSRuntime, object dialogId)
	{
		// T has to match the shape of what the script returns. If the value cannot be deserialized
		// into T, the awaited call throws instead of returning a default.
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.showModal", dialogId);
	}

	public static string _window_blazorInterop_hideModal => "window.blazorInterop.hideModal";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.hideModal")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="dialogId">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task hideModalVoidAsync(this IJSRuntime JSRuntime, object dialogId)
	{
		// This takes the same single argument as showModal, so the value used to open a dialog is
		// the one needed to close it.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.hideModal", dialogId);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.hideModal").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="dialogId">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> hideModalAsync<T>(this IJSRuntime JSRuntime, object dialogId)
	{
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.hideModal", dialogId);
	}

	public static string _window_blazorInterop_setPageTitle =>
		"window.blazorInterop.setPageTitle";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.setPageTitle")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="title">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task setPageTitleVoidAsync(this IJSRuntime JSRuntime, object title)
	{
		// The title is passed through as given. Formatting or a fallback for a null title is left
		// to the script.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.setPageTitle", title);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.setPageTitle").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="title">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> setPageTitleAsync<T>(this IJSRuntime JSRuntime, object title)
	{
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.setPageTitle", title);
	}

	public static string _window_blazorInterop_datePicker => "window.blazorInterop.datePicker";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.datePicker")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="id">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task datePickerVoidAsync(this IJSRuntime JSRuntime, object id)
	{
		// Only the id is sent, so the script has to locate the element and set up the picker
		// itself.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.datePicker", id);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.datePicker").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="id">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> datePickerAsync<T>(this IJSRuntime JSRuntime, object id)
	{
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.datePicker", id);
	}

	/// <summary>
	/// onReady is called with no arguments. Use the generic form only when the script returns a
	/// value to wait on.
	/// </summary>
	public static string _window_blazorInterop_onReady => "window.blazorInterop.onReady";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.onReady")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	public static async Task onReadyVoidAsync(this IJSRuntime JSRuntime)
	{
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.onReady");
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.onReady").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> onReadyAsync<T>(this IJSRuntime JSRuntime)
	{
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.onReady");
	}

	/// <summary>
	/// The check's result is only visible through the generic form below. The VoidAsync form runs
	/// the check but discards what it finds.
	/// </summary>
	public static string _window_blazorInterop_passwordless_browser_supports_webauthn =>
		"window.blazorInterop.passwordless.browser_supports_webauthn";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.passwordless.browser_supports_webauthn")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	public static async Task passwordless_browser_supports_webauthnVoidAsync(
		this IJSRuntime JSRuntime)
	{
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.passwordless.browser_supports_webauthn");
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.passwordless.browser_supports_webauthn").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> passwordless_browser_supports_webauthnAsync<T>(
		this IJSRuntime JSRuntime)
	{
		// Read the result as T, for example bool, to decide whether the passwordless path can be
		// offered.
		return await JSRuntime.InvokeAsync<T>(
			"window.blazorInterop.passwordless.browser_supports_webauthn");
	}

	public static string _window_blazorInterop_passwordless_browser_supports_webauthn_autofill =>
		"window.blazorInterop.passwordless.browser_supports_webauthn_autofill";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.passwordless.browser_supports_webauthn_autofill")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	public static async Task passwordless_browser_supports_webauthn_autofillVoidAsync(
		this IJSRuntime JSRuntime)
	{
		// This is a separate script function from browser_supports_webauthn, and callers may need
		// to check both.
		await JSRuntime.InvokeVoidAsync(
			"window.blazorInterop.passwordless.browser_supports_webauthn_autofill");
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.passwordless.browser_supports_webauthn_autofill").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> passwordless_browser_supports_webauthn_autofillAsync<T>(
		this IJSRuntime JSRuntime)
	{
		return await JSRuntime.InvokeAsync<T>(
			"window.blazorInterop.passwordless.browser_supports_webauthn_autofill");
	}

	public static string _window_blazorInterop_passwordless_performRegistration =>
		"window.blazorInterop.passwordless.performRegistration";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.passwordless.performRegistration")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="optionsInput">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <param name="instance">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task passwordless_performRegistrationVoidAsync(this IJSRuntime JSRuntime,
																				 object optionsInput, object instance)
	{
		// The arguments are positional. optionsInput must come first and instance second, because
		// swapping them silently passes the wrong values to the script.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.passwordless.performRegistration",
														optionsInput, instance);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.passwordless.performRegistration").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="optionsInput">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <param name="instance">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> passwordless_performRegistrationAsync<T>(this IJSRuntime JSRuntime,
																							  object optionsInput, 
																							  object instance)
	{
		// The registration result comes back deserialized into T, so T must match the object the
		// script produces.
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.passwordless.performRegistration",
																		optionsInput, instance);
	}

	public static string _window_blazorInterop_passwordless_performAuthentication =>
		"window.blazorInterop.passwordless.performAuthentication";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.passwordless.performAuthentication")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="makeAssertionOptions">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <param name="instance">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task passwordless_performAuthenticationVoidAsync(
		this IJSRuntime JSRuntime,
		object makeAssertionOptions, object instance)
	{
		// The order is makeAssertionOptions then instance, which matches performRegistration's
		// layout.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.passwordless.performAuthentication",
														makeAssertionOptions, instance);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.passwordless.performAuthentication").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="makeAssertionOptions">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <param name="instance">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> passwordless_performAuthenticationAsync<T>(this IJSRuntime JSRuntime,
																								object makeAssertionOptions, object instance)
	{
		return await JSRuntime.InvokeAsync<T>(
			"window.blazorInterop.passwordless.performAuthentication", makeAssertionOptions, instance);
	}

	public static string _window_blazorInterop_passwordless_coerceToArrayBuffer =>
		"window.blazorInterop.passwordless.coerceToArrayBuffer";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.passwordless.coerceToArrayBuffer")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="thing">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <param name="name">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task passwordless_coerceToArrayBufferVoidAsync(this IJSRuntime JSRuntime,
																				  object thing, object name)
	{
		// thing and name go to the script in this order, and name comes second.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.passwordless.coerceToArrayBuffer",
														thing, name);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.passwordless.coerceToArrayBuffer").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="thing">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <param name="name">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> passwordless_coerceToArrayBufferAsync<T>(this IJSRuntime JSRuntime,
																						   object thing, object name)
	{
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.passwordless.coerceToArrayBuffer",
																thing, name);
	}

	public static string _window_blazorInterop_passwordless_coerceToBase64Url =>
		"window.blazorInterop.passwordless.coerceToBase64Url";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.passwordless.coerceToBase64Url")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="thing">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task passwordless_coerceToBase64UrlVoidAsync(this IJSRuntime JSRuntime,
																				  object thing)
	{
		// coerceToBase64Url and convertToBase64Url below are distinct script functions, though
		// both take a single thing.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.passwordless.coerceToBase64Url",
														thing);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.passwordless.coerceToBase64Url").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="thing">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> passwordless_coerceToBase64UrlAsync<T>(this IJSRuntime JSRuntime,
																						   object thing)
	{
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.passwordless.coerceToBase64Url",
																thing);
	}

	public static string _window_blazorInterop_passwordless_convertToBase64Url =>
		"window.blazorInterop.passwordless.convertToBase64Url";

	/// <summary>
	/// Interop method for JSRuntime.invokeVoidAsync("window.blazorInterop.passwordless.convertToBase64Url")
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="thing">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	public static async Task passwordless_convertToBase64UrlVoidAsync(this IJSRuntime JSRuntime,
																					object thing)
	{
		// This calls convertToBase64Url, not coerceToBase64Url. The two names differ only in their
		// first word.
		await JSRuntime.InvokeVoidAsync("window.blazorInterop.passwordless.convertToBase64Url",
														thing);
	}

	/// <summary>
	/// Interop method for JSRuntime.invokeAsync("window.blazorInterop.passwordless.convertToBase64Url").
	/// Call this method with a generic type, for example: await MyInteropClass.myMethodAsync&lt;bool&gt;(IJSRuntime).
	/// </summary>
	/// <param name="JSRuntime">the JSRuntime instance</param>
	/// <param name="thing">This parameter was declared without a type. Specify the appropriate type and try again.</param>
	/// <returns>Data of type T</returns>
	public static async Task<T> passwordless_convertToBase64UrlAsync<T>(this IJSRuntime JSRuntime,
																						  object thing)
	{
		return await JSRuntime.InvokeAsync<T>("window.blazorInterop.passwordless.convertToBase64Url",
																thing);
	}
}
