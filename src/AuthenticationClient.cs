/*
 * Reads sign-in data from authentication routes. One call reads a string from the sign-in URL
 * route. Another sends a code as a query parameter, and a third requests renewal; both of these
 * read back LoginRequestContent. Each call parses the JSON body and then disposes the response in
 * a finally block, without checking the status code.
 */
#nullable enable
#pragma warning disable NS5001

namespace FENRADEX.MainWebsite.Web.Client
{
    public class AuthenticationClient
    {
        /// <summary>
        /// Requests use relative, slash-rooted paths, so this client needs a BaseAddress.
        /// </summary>
        private readonly System.Net.Http.HttpClient _client;

        /// <param name="client">HttpClient instance used to send requests.</param>
        public AuthenticationClient(System.Net.Http.HttpClient client)
        {
            _client = client;
        }

        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// The body must be a JSON string literal in quotes; a bare, unquoted text body fails to
        /// parse.
        /// </summary>
        public async System.Threading.Tasks.Task<string> DiscordSignInUrl(Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<string>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/signin-discord-url{queryString}", _token);
            try
            {
                // A JsonTypeInfo, when given, replaces reflection-based deserialization with the
                // caller's metadata.
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<string>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<string>(_token)!;

            }
            finally
            {
                // Disposal follows the completed read, so the content is not released while still
                // being parsed.
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// This method adds nothing but the caller's query string, so any credentials travel
        /// through that or through the HttpClient's own defaults.
        /// </summary>
        public async System.Threading.Tasks.Task<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent> RenewToken(Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/renew-token{queryString}", _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent>(_token)!;

            }
            finally
            {
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        public async System.Threading.Tasks.Task<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent> DiscordSignIn(string code, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent>? _typeInfo = null)
        {
            // A null, empty or whitespace code is left out. Otherwise it is URL-encoded and
            // appended: code "a b" alone gives ?code=a%20b, and after ?x=1 it gives
            // ?x=1&code=a%20b.
            if (!string.IsNullOrWhiteSpace(code)) queryString = queryString.Add("code", code!.ToString()!);
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/signin-discord{queryString}", _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.OAuth2.LoginRequestContent>(_token)!;

            }
            finally
            {
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
    }

}
#pragma warning restore 1591
