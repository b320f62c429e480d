/*
 * Typed HTTP wrapper around an injected HttpClient for the /api/Exam routes. Each method builds a
 * relative URL from a route name, an optional Id path segment and a QueryString, then sends a GET
 * or a JSON POST. It reads the response body as JSON, using the caller's JsonTypeInfo when one is
 * given and the reflection-based overload otherwise. The only shared state is the HttpClient, so
 * the calls are independent and need no particular order.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Serialization.Metadata;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;
using FENRADEX.MainWebsite.Web.Shared;
using GoLive.Blazor.Controls;

namespace FENRADEX.MainWebsite.Web.Client
{

    public class ExamClient
    {
        /// <summary>
        /// Every path here starts with "/", so it resolves against this client's BaseAddress; the
        /// client is used as given and never reconfigured here.
        /// </summary>
        private readonly HttpClient _client;

        public ExamClient(HttpClient client)
        {
            _client = client;
        }
        
        /// <summary>
        /// A default QueryString renders as an empty string, so the URL is just the route; a filled
        /// one renders with its leading "?", so it can be appended directly.
        /// </summary>
        public async Task<List<Exam>> GetEligibleExams(QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<List<Exam>?> _typeInfo = null)
        {
            using var result = await _client.GetAsync($"/api/Exam/GetEligibleExams{queryString}", _token);
            // A supplied JsonTypeInfo makes deserialization use that metadata instead of
            // reflection; the same two-way choice ends every method that returns a body.
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<List<Exam>>(_token);
        }
        
        /// <summary>
        /// Generates exam questions based on the provided exam ID, then returns it. does not save the results to the db
        /// </summary>
        public async Task<ExamAttemptInput?> GenerateExamQuestions(string Id, int Count, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<ExamAttemptInput?> _typeInfo = null)
        {
            // A Count of zero (its default) is left out of the query. For example, Count 5 with an
            // empty query gives "?Count=5", and Count 5 with "?x=1" gives "?x=1&Count=5".
            if (Count != default) queryString = queryString.Add($"{nameof(Count)}", $"{Count}");
            // Id becomes a path segment as given, and any query, including the added Count,
            // follows it.
            using var result = await _client.GetAsync($"/api/Exam/GenerateExamQuestions/{Id}{queryString}", _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<ExamAttemptInput?>(_token);
        }
        
        /// <summary>
        /// Gets the original questions, etc and recreates the exam. does not save the results to the db
        /// </summary>
        public async Task<ExamAttemptInput?> GetExamQuestions(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<ExamAttemptInput?> _typeInfo = null)
        {
            // Same request shape as GenerateExamQuestions, minus the Count parameter.
            using var result = await _client.GetAsync($"/api/Exam/GetExamQuestions/{Id}{queryString}", _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<ExamAttemptInput?>(_token);
        }
        
        /// <summary>
        /// Returns the given exams passed Heralds
        /// </summary>
        public async Task<List<DiscordUser_PublicView>?> GetPassedHeraldsForExam(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<List<DiscordUser_PublicView>?> _typeInfo = null)
        {
            // Id goes in the path; the result is a list of public user views, or null if the body
            // is JSON null.
            using var result = await _client.GetAsync($"/api/Exam/GetPassedHeraldsForExam/{Id}{queryString}", _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<List<DiscordUser_PublicView>?>(_token);
        }

        /// <summary>
        /// Returns a limited exam attempt object, without the questions nor answers arrays
        /// </summary>
        public async Task<ExamAttemptLimited?> GetExamAttempt(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<ExamAttemptLimited?> _typeInfo = null)
        {
            // Returns the single limited attempt named by Id in the path.
            using var result = await _client.GetAsync($"/api/Exam/GetExamAttempt/{Id}{queryString}", _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<ExamAttemptLimited?>(_token);
        }
        
        /// <summary>
        /// Returns a limited exam attempt objects, without the questions nor answers arrays
        /// </summary>
        public async Task<List<ExamAttemptLimited>?> GetExamAttempts(QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<List<ExamAttemptLimited>?> _typeInfo = null)
        {
            // Has no Id segment, so any narrowing of the list has to come through queryString.
            using var result = await _client.GetAsync($"/api/Exam/GetExamAttempts{queryString}", _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<List<ExamAttemptLimited>?>(_token);
        }

        /// <summary>
        /// Fetches questions and answers from Sheet IDs
        /// </summary>
        public async Task<List<Exam>> Populate(List<string> input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<List<Exam>?> _typeInfo = null)
        {
            // The list of sheet IDs is serialized as a JSON array in the POST body; the query
            // string, if any, sits on the URL.
            using var result = await _client.PostAsJsonAsync($"/api/Exam/Populate{queryString}", input, _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<List<Exam>>(_token);
        }
        
        /// <summary>
        /// Submit a discord exam attempt for grading and saving
        /// </summary>
        public async Task<ExamAttempt?> SubmitExamAttempt(string Id, ExamAttemptInput examAttempt, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<ExamAttempt?> _typeInfo = null)
        {
            // The attempt input travels as the JSON body while Id stays in the path, so both must
            // be supplied; the response is deserialized as a full ExamAttempt rather than the
            // input type.
            using var result = await _client.PostAsJsonAsync($"/api/Exam/SubmitExamAttempt/{Id}{queryString}", examAttempt, _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<ExamAttempt?>(_token);
        }

        public async Task<Exam?> Get(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<Exam?> _typeInfo = null)
        {
            // Fetches one exam by Id; a JSON null body yields null.
            using var result = await _client.GetAsync($"/api/Exam/Get/{Id}{queryString}", _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<Exam?>(_token);
        }
        
        public async Task Delete(string Id, QueryString queryString = default, CancellationToken _token = default)
        {
            // Posts an empty JSON object "{}" as the body. The response is never read, so the
            // caller gets no result back from this method.
            await _client.PostAsJsonAsync($"/api/Exam/Delete/{Id}{queryString}", new { }, _token);
        }
        
        public async Task<PagedResponse<Exam>?> GetPaged(int Page = 1, string Filter = null, int PageSize = 20, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<PagedResponse<Exam>?> _typeInfo = null)
        {
            // Page defaults to 1 and is sent unless it is zero. GetPaged(2, "abc") with an empty
            // query builds "?Page=2&Filter=abc&PageSize=20", and the parameter order follows these
            // three Add calls.
            if (Page != default) queryString = queryString.Add($"{nameof(Page)}", $"{Page}");
            // A null, empty or whitespace-only Filter is left out entirely rather than sent as an
            // empty value.
            if (!string.IsNullOrWhiteSpace(Filter)) queryString = queryString.Add($"{nameof(Filter)}", $"{Filter}");
            // PageSize defaults to 20, so it is sent on every call unless the caller passes zero.
            if (PageSize != default) queryString = queryString.Add($"{nameof(PageSize)}", $"{PageSize}");
            using var result = await _client.GetAsync($"/api/Exam/GetPaged{queryString}", _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<PagedResponse<Exam>?>(_token);
        }
        
        public async Task<Exam?> Update(Exam input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<Exam?> _typeInfo = null)
        {
            // Update, Save and Add send the same Exam body and expect the same response type; they
            // differ only in route name.
            using var result = await _client.PostAsJsonAsync($"/api/Exam/Update{queryString}", input, _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<Exam?>(_token);
        }
        
        public async Task<Exam?> Save(Exam input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<Exam?> _typeInfo = null)
        {
            // Posts the exam to the Save route and returns the exam from the response body.
            using var result = await _client.PostAsJsonAsync($"/api/Exam/Save{queryString}", input, _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<Exam?>(_token);
        }
        
        public async Task<Exam?> Add(Exam input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<Exam?> _typeInfo = null)
        {
            // Posts the exam to the Add route; a JSON null response yields null.
            using var result = await _client.PostAsJsonAsync($"/api/Exam/Add{queryString}", input, _token);
            return _typeInfo is not null ? await result.Content.ReadFromJsonAsync(_typeInfo, _token) : await result.Content.ReadFromJsonAsync<Exam?>(_token);
        }
    }
}
