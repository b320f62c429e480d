/*
 * A token string wrapped as an object for JSON.
 */
namespace FENRADEX.MainWebsite.Web.Shared;

public class UserToken
{
    public string? Token { get; set; }
}
