/*
 * Extends the in-place editing base with a Card reference and a visibility flag for derived pages;
 * its render and dispose overrides only forward to the base class.
 */
using System.Threading.Tasks;
using FENRADEX.MainWebsite.Web.Client.Controls;
namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public abstract class ObservableEditableAIOPageBase<T> : EditableAIOPageBase<T> where T: new()
    {
        public Card Card { get; set; }
        public bool IsElementVisible { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);

        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

    }
}
