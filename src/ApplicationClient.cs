/*
 * Wraps the application routes over one shared HttpClient. Each method appends the caller's query
 * string to a fixed route and sends either a GET or a JSON POST. Where a result is expected, it
 * parses the response body as JSON into domain types. The class keeps no per-call state, so its
 * methods can be called in any order.
 */
#nullable enable
#pragma warning disable NS5001

namespace FENRADEX.MainWebsite.Web.Client
{
    public class ApplicationClient
    {
        /// <summary>
        /// Routes are relative and start with a slash, so the client's BaseAddress must be set;
        /// each route then resolves from the root of that address.
        /// </summary>
        private readonly System.Net.Http.HttpClient _client;

        /// <param name="client">HttpClient instance used to send requests.</param>
        public ApplicationClient(System.Net.Http.HttpClient client)
        {
            _client = client;
        }

        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// The body is parsed as JSON whatever the status code, so only transport, cancellation or
        /// parse errors surface as exceptions.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.Question>> GetApplicationQuestions(Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.Question>>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/Application/GetApplicationQuestions{queryString}", _token);
            try
            {
                // A supplied JsonTypeInfo makes System.Text.Json use that metadata, for example
                // source-generated contracts, instead of the reflection-based web defaults used
                // below.
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.Question>>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.Question>>(_token)!;

            }
            finally
            {
                // The dispose runs only after the awaited read completes, so the body is fully
                // consumed before the response is released.
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// A rejected submission throws, so the caller does not take it as stored.
        /// </summary>
        public async System.Threading.Tasks.Task SubmitApplication(FENRADEX.MainWebsite.Web.Shared.ExamAttemptInput examAttempt, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default)
        {
            using System.Net.Http.HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Application/SubmitApplication{queryString}", examAttempt, _token);
            // Any status outside 200–299 throws HttpRequestException; the using declaration still
            // disposes the response.
            result.EnsureSuccessStatusCode();
        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.ExamAttempt>> GetUndecidedApplications(Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.ExamAttempt>>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/Application/GetUndecidedApplications{queryString}", _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.ExamAttempt>>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<System.Collections.Generic.List<FENRADEX.Rhodius.Domain.ExamAttempt>>(_token)!;

            }
            finally
            {
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// Id becomes a path segment as given, so Id "42" posts to
        /// /api/Application/DecideApplication/42 with the decision as JSON body. The response is
        /// disposed unread and its status is not examined.
        /// </summary>
        public async System.Threading.Tasks.Task DecideApplication(string Id, FENRADEX.MainWebsite.Web.Shared.DecideApplication applicationDecision, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default)
        {
            using System.Net.Http.HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Application/DecideApplication/{Id}{queryString}", applicationDecision, _token);
        }
        #pragma warning restore 109
    }

}
#pragma warning restore 1591
