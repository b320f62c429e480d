/*
 * Role names held as constants, so every check uses one spelling.
 */
namespace FENRADEX.MainWebsite.Web.Shared;

public static class InternalRoles
{
    public const string Recruitment = "Recruitment";
}
