/*
 * Body of a login request, carrying a single token string.
 */
namespace FENRADEX.MainWebsite.Web.Shared.OAuth2;

public class LoginRequestContent
{
    public string? Token { get; set; }
}
