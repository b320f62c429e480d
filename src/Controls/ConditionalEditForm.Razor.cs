/*
 * Wraps EditForm so that the form renders only when it has a usable model and is not loading.
 * Otherwise it renders a loader or nothing. OnParametersSet decides Visible, and BuildRenderTree
 * reads it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace FENRADEX.MainWebsite.Web.Client.Controls;

public class ConditionalEditForm : EditForm
{
    public bool Visible { get; set; }

    [Parameter]
    public bool UseTabLoader { get; set; }

    [Parameter]
    public bool IsLoading { get; set; }

    [Parameter]
    public bool JustHide { get; set; }


    protected override void OnParametersSet()
    {
        if (IsLoading)
        {
            Visible = false;
            return;
        }

        // EditForm's own parameter check throws InvalidOperationException for an unusable
        // Model/EditContext combination. Catching it shows the fallback instead of failing the
        // render.
        if (Model is not null || EditContext is not null)
        {
            Visible = true;
            try
            {
                base.OnParametersSet();
            }
            catch (InvalidOperationException)
            {
                Visible = false;
            }
        }
        else
        {
            Visible = false;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Visible)
        {
            base.BuildRenderTree(builder);
            return;
        }

        // JustHide takes precedence over UseTabLoader.
        if (JustHide)
        {
            return;
        }

        if (UseTabLoader)
        {
            builder.OpenComponent<TabLoader>(0);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<RandomLoader>(0);
            builder.CloseComponent();
        }
    }
}
