/*
 * Contract for token login, logout and fetching the authentication token.
 */
namespace FENRADEX.MainWebsite.Web.Client.Services.Authentication;

public interface ILoginService
{
    Task Login(string token);

    Task Logout();

	Task<string> GetAuthenticationToken();
}
