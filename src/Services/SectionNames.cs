/*
 * Fixed section name strings for the page title and breadcrumbs.
 */
namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public static class SectionNames
    {
        public static string PageTitle => "PageTitle";

        public static string Breadcrumbs => "Breadcrumbs";
    }
}
