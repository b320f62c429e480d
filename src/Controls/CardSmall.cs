/*
 * Card variant with tighter Bootstrap spacing: smaller footer padding, a header that becomes a
 * centered flex row from the sm breakpoint up, no body padding and an h6 title.
 */
using FENRADEX.MainWebsite.Web.Client.Services;
using Microsoft.AspNetCore.Components;

namespace FENRADEX.MainWebsite.Web.Client.Controls
{
    public class CardSmall : Card
    {
        public override string FooterClass { get; set; } = "card-footer p-2";

        public override string CardHeaderClass { get; set; } = "card-header d-sm-flex align-items-sm-center py-sm-0";

        public override string TitleClass { get; set; } = "py-sm-3 mb-sm-0";

        public override string BodyClass { get; set; } = "p-0";

        public override string TitleElement { get; set; } = "h6";
    }
}
