/*
 * Havit text input laid out as a Bootstrap form row, with a derived default label and an optional
 * copy-to-clipboard button at the end of the input group. When ShowCopyToClipboard is set,
 * OnParametersSet fills the label and installs a template that renders AddClipboardButton.
 * Clicking that button sends the current Value to the injected ClipboardService.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using Havit.Blazor.Components.Web.Bootstrap;
using Humanizer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class RowInputText : HxInputText
{
    [Parameter]
    public bool ShowCopyToClipboard { get; set; }
    
    [Inject]
    public ClipboardService ClipboardService { get; set; } = null!;
    
    protected override void OnInitialized()
    {
        ValidationMessageMode = ValidationMessageMode.Regular;
        CssClass = "row mb-3 form-group";
        LabelCssClass = "col-sm-2 col-form-label";

        InputCssClass = "col-sm-9 w-75";

        base.OnInitialized();
    }

    protected override void OnParametersSet()
    {
        try
        {
            if (Label is null && ValueExpression is not null)
            {
                var expression = ValueExpression.ToString().AsMemory();
                var lastDot = expression.Span.LastIndexOf('.');
                var property = expression[lastDot..];

                Label = property.ToString().Humanize();
            
                // The button is installed only inside the label-deriving branch, so it appears
                // only when the caller did not supply a Label.
                if (ShowCopyToClipboard)
                {
                    InputGroupEndTemplate = (builder) => AddClipboardButton(builder);
                }
            }
        }
        catch (Exception ex)
        {
            
        }
        base.OnParametersSet();
    }

    private void AddClipboardButton(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxButton>(0);
        builder.AddAttribute(1, "Icon", BootstrapIcon.Clipboard);
        builder.AddAttribute(2, "Color", ThemeColor.Secondary);
        builder.AddAttribute(3, "Tooltip", "Copy value to clipboard");
        builder.AddAttribute(4, "Outline", true);
        builder.AddAttribute(5, "CssClass", "hide-visibility");
        builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
        {
            // Value is read at click time, so the copied text is the component's value at that
            // moment.
            await ClipboardService.Copy(Value);
        }));
        builder.CloseComponent();
    }
}
