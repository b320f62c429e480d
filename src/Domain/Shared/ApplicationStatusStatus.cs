/*
 * The states of an application; None comes first, so it is the default value 0.
 */
namespace FENRADEX.MainWebsite.Web.Shared;

public enum ApplicationStatusStatus
{
    None,
    Pending,
    Rejected,
    Accepted
}
