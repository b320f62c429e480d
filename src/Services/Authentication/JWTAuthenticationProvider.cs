/*
 * Keeps a JWT in browser local storage and turns it into the Blazor authentication state, and also
 * serves login and logout. GetAuthenticationStateAsync reads the stored token and hands it to
 * BuildAuthenticationState, which also puts the token on the shared HttpClient as a bearer header,
 * so each state query changes outgoing requests too. Login stores the token before building state
 * and raising AuthenticationStateChanged; Logout deletes it, clears the header and announces the
 * anonymous state.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.IdentityModel.Tokens;
using Microsoft.JSInterop;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Security.Claims;

namespace FENRADEX.MainWebsite.Web.Client.Services.Authentication
{
    public class JWTAuthenticationProvider : AuthenticationStateProvider, ILoginService
    {
        /// <summary>
        /// Storage key; MixedAuthenticationProvider writes the same key, so the two must match.
        /// </summary>
        private static readonly string TOKENKEY = "jwttoken";
        private readonly IJSRuntime js;
        private readonly HttpClient httpClient;
        private ILocalStorageService localStorage;
        public JWTAuthenticationProvider(IJSRuntime js, HttpClient httpClient, ILocalStorageService storage)
        {
            this.js = js;
            this.httpClient = httpClient;
            localStorage = storage;
        }
        /// <summary>
        /// A new principal whose identity has no authentication type, so IsAuthenticated is false;
        /// a fresh instance is built on every access.
        /// </summary>
        public AuthenticationState Anonymous => new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var token = await GetAuthenticationToken();
            // A missing or empty token means no session; nothing is parsed and the header is left
            // untouched.
            if (string.IsNullOrEmpty(token))
                return Anonymous;

            return BuildAuthenticationState(token);
        }

        public async Task<string> GetAuthenticationToken()
        {
            return await localStorage.GetItemAsync<string>(TOKENKEY);
        }

        private void SetAuthorizationHeader(string token)
        {
            // Only adds the header when none exists, so an existing Authorization value is kept.
            if (!httpClient.DefaultRequestHeaders.Contains("Authorization"))
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
        }

        private void RemoveAuthorizationHeader()
        {
            if (httpClient.DefaultRequestHeaders.Contains("Authorization"))
            {
                httpClient.DefaultRequestHeaders.Remove("Authorization");
            }
        }

        public async Task Login(string token)
        {
            // The token is stored before it is parsed, so it stays in storage even if it builds no
            // authenticated state.
            await localStorage.SetItemAsync(TOKENKEY, token);
            var state = BuildAuthenticationState(token);
            if (state is null)
            {
                NotifyAuthenticationStateChanged(Task.FromResult(Anonymous));
            }
            else
            {
                SetAuthorizationHeader(token);
                NotifyAuthenticationStateChanged(Task.FromResult(state));
            }
        }

        public async Task Logout()
        {
            httpClient.DefaultRequestHeaders.Authorization = null;
            await localStorage.RemoveItemAsync(TOKENKEY);
            RemoveAuthorizationHeader();
            NotifyAuthenticationStateChanged(Task.FromResult(Anonymous));
        }

        internal AuthenticationState BuildAuthenticationState(string token)
        {
            // Set before validation, so even a token that ends up Anonymous stays on the
            // HttpClient.
            httpClient.DefaultRequestHeaders.Authorization =
            new AuthenticationHeaderValue("bearer", token);

            var handler = new JwtSecurityTokenHandler();

            try
            {

                // ValidateToken checks the lifetime; the claims it returns become an identity of
                // type "jwt", which makes IsAuthenticated true.
                var state = new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(
                    handler.ValidateToken(token, new TokenValidationParameters()
                    {
                        ValidateLifetime = true,

                        ValidateActor = false,
                        ValidateAudience = false,
                        ValidateIssuer = false,
                        ValidateIssuerSigningKey = false,

                        ValidateTokenReplay = false,
                        RequireSignedTokens = false,

                        SignatureValidator = (string s, TokenValidationParameters parameters) =>
                        {
                            return new JwtSecurityToken(s);
                        }
                    }, out _).Claims, "jwt")));

                return state;
            }
            catch (Exception)
            {
                // Any failure, such as an expired or malformed token, maps to the anonymous state
                // instead of throwing.
                return Anonymous;
            }
        }

    }
}
