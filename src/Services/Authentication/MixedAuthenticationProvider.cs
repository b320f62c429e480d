/*
 * Wraps JWTAuthenticationProvider and, when the stored token gives no authenticated user, tries to
 * sign in from the current URL's query string. An authKey value or an ssoKey/sig/exp triple is
 * sent to the server, which returns a token that the wrapped provider turns into claims. Login,
 * logout and token reads go straight to the wrapped provider, and its state-change events are
 * re-raised from this one so subscribers of either see the same notifications.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using System.Net.Http.Json;
using FENRADEX.MainWebsite.Web.Shared;
using Blazored.LocalStorage;
using GoLive.Blazor.Controls;

namespace FENRADEX.MainWebsite.Web.Client.Services.Authentication
{
    public class MixedAuthenticationProvider : AuthenticationStateProvider, ILoginService
    {
        private NavigationManager navManager { get; set; }
        private JWTAuthenticationProvider underlyingProvider { get; set; }
        private HttpClient client;
        private ILocalStorageService localStorage;
        public MixedAuthenticationProvider(
            NavigationManager navManager,
            JWTAuthenticationProvider underlyingProvider,
            HttpClient client,
            ILocalStorageService localStorage)
        {
            this.navManager = navManager;
            this.underlyingProvider = underlyingProvider;
            this.client = client;
            this.localStorage = localStorage;
            underlyingProvider.AuthenticationStateChanged += UnderlyingProviderOnAuthenticationStateChanged;
        }

        private void UnderlyingProviderOnAuthenticationStateChanged(Task<AuthenticationState> task)
        {
            NotifyAuthenticationStateChanged(task);
        }

        /// <summary>
        /// Must match the key JWTAuthenticationProvider reads, since the SSO branch writes the
        /// token that later state queries read back.
        /// </summary>
        private static readonly string TOKENKEY = "jwttoken";
        public async override Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var state = await underlyingProvider.GetAuthenticationStateAsync();
            // Only an identity with IsAuthenticated false triggers the query-string checks; an
            // authenticated stored token is returned as is.
            if (state.User.Identity is { IsAuthenticated: false })
            {
                if (Extensions.TryGetQueryString<string>(navManager, "authKey", out string key))
                {
                    var response = await client.GetFromJsonAsync<UserToken>($"/Authentication/ValidateToken/{key}");
                    // BuildAuthenticationState also sets the bearer header on the shared
                    // HttpClient.
                    var state2 = underlyingProvider.BuildAuthenticationState(response.Token);

                    if (state2.User.Identity?.IsAuthenticated != true)
                        return state2;

                    // Same claims re-wrapped with authentication type "emailtoken"; this token is
                    // not saved to local storage, so a later query without authKey falls back to
                    // the stored token.
                    return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(state2.User.Claims, "emailtoken")));
                }

                else if (Extensions.TryGetQueryString<string>(navManager, "ssoKey", out string ssoKey)
                     && Extensions.TryGetQueryString<string>(navManager, "sig", out string sig)
                     && Extensions.TryGetQueryString<string>(navManager, "exp", out string exp))
                {
                    // All three of ssoKey, sig and exp must be present; they are passed unchanged
                    // to the SSO validation endpoint.
                    var token = await client.GetFromJsonAsync<UserToken>($"/Authentication/ValidateSSOToken/{ssoKey}?exp={exp}&sig={sig}");
                    var state2 = underlyingProvider.BuildAuthenticationState(token.Token);

                    if (state2.User.Identity?.IsAuthenticated != true)
                    {
                        return state2;
                    }

                    // Replaces any stored token, so later state queries and the wrapped provider
                    // read the SSO token.
                    await localStorage.RemoveItemAsync(TOKENKEY);
                    await localStorage.SetItemAsync(TOKENKEY, token.Token);

                    return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(state2.User.Claims, "sso")));
                }
                else
                    return underlyingProvider.Anonymous;
            }
            return state;
        }



        public async Task Login(string token)
        {
            await underlyingProvider.Login(token);
        }

        public async Task Logout()
        {
            await underlyingProvider.Logout();
        }

        public async Task<string> GetAuthenticationToken()
        {
            return await underlyingProvider.GetAuthenticationToken();
        }
    }

}
