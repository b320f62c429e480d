/*
 * Sends one GET to a built-in cache-clearing route. The task completes once the response has been
 * received. The response is neither read nor checked.
 */
#nullable enable
#pragma warning disable NS5001

namespace FENRADEX.MainWebsite.Web.Client
{
    public class BuiltInClient
    {
        private readonly System.Net.Http.HttpClient _client;

        /// <param name="client">HttpClient instance used to send requests.</param>
        public BuiltInClient(System.Net.Http.HttpClient client)
        {
            _client = client;
        }

        #pragma warning disable 109 // SonarQube needs declaring new here.
        public async System.Threading.Tasks.Task ClearCache(Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default)
        {
            // The query string is appended verbatim; by default nothing follows the route.
            await _client.GetAsync($"/api/__builtin/__clearcache{queryString}", _token);
        }
        #pragma warning restore 109
    }

}
#pragma warning restore 1591
