/*
 * Serves the candidate's side of the application flow over a shared HttpClient. It reads an
 * ApplicationStatus and an ExamAttemptInput, and posts an ExamAttemptInput back. The two reads
 * parse the JSON body whatever the status code. The submit checks the status and throws on
 * failure.
 */
#nullable enable
#pragma warning disable NS5001

namespace FENRADEX.MainWebsite.Web.Client
{
    public class CandidateClient
    {
        /// <summary>
        /// Routes are slash-rooted relative paths, so the client needs a BaseAddress.
        /// </summary>
        private readonly System.Net.Http.HttpClient _client;

        /// <param name="client">HttpClient instance used to send requests.</param>
        public CandidateClient(System.Net.Http.HttpClient client)
        {
            _client = client;
        }

        #pragma warning disable 109 // SonarQube needs declaring new here.
        public async System.Threading.Tasks.Task<FENRADEX.MainWebsite.Web.Shared.ApplicationStatus> GetApplicationStatus(Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.ApplicationStatus>? _typeInfo = null)
        {
            // Supplied JsonTypeInfo metadata is used in place of reflection-based deserialization.
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/Candidate/GetApplicationStatus{queryString}", _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.ApplicationStatus>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.ApplicationStatus>(_token)!;

            }
            finally
            {
                // The response is released only after its body has been read.
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// Returns an ExamAttemptInput, the same type SubmitApplication accepts, so an object
        /// fetched here can be filled in and posted back.
        /// </summary>
        public async System.Threading.Tasks.Task<FENRADEX.MainWebsite.Web.Shared.ExamAttemptInput> GetApplicationQuestions(Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.ExamAttemptInput>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/Candidate/GetApplicationQuestions{queryString}", _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.ExamAttemptInput>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.ExamAttemptInput>(_token)!;

            }
            finally
            {
                // The dispose runs after the awaited parse completes.
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// Posts to the candidate route, not the application route. A rejected submission throws.
        /// </summary>
        public async System.Threading.Tasks.Task SubmitApplication(FENRADEX.MainWebsite.Web.Shared.ExamAttemptInput examAttempt, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default)
        {
            using System.Net.Http.HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Candidate/SubmitApplication{queryString}", examAttempt, _token);
            // A status outside 200–299 throws HttpRequestException; the using declaration still
            // disposes the response.
            result.EnsureSuccessStatusCode();
        }
        #pragma warning restore 109
    }

}
#pragma warning restore 1591
