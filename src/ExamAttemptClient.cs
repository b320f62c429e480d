/*
 * Wraps an HttpClient around the /api/ExamAttempt endpoints, one method per action. Each method
 * builds a path from the action name, an optional id and a caller-supplied query string, then
 * sends a GET or a POST with a JSON body. Methods that return data read the response body as JSON
 * into ExamAttempt or a paged result, while the action-only methods ignore the response. The one
 * injected HttpClient is shared by every call.
 */
using System;
using System.Threading;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using GoLive.Blazor.Controls;
using FENRADEX.Rhodius.Domain;
using FENRADEX.Rhodius.Domain.Discord;


namespace FENRADEX.MainWebsite.Web.Client;
public class ExamAttemptClient
{
    /// <summary>
    /// Paths are relative, so the injected client needs a BaseAddress for any call to succeed.
    /// </summary>
    private readonly HttpClient _client;
    public ExamAttemptClient(HttpClient client)
    {
        _client = client;
    }
    /// <summary>
    /// Id is inserted into the path without escaping, and queryString adds its own leading "?" only
    /// when it is non-empty; the response body is never read.
    /// </summary>
    public async Task Announce(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        await _client.GetAsync($"/api/ExamAttempt/Announce/{Id}{queryString}", _token);
    }
    public async Task RecalculateClosure(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        await _client.GetAsync($"/api/ExamAttempt/RecalculateClosure/{Id}{queryString}", _token);
    }
    public async Task ForcePass(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        await _client.GetAsync($"/api/ExamAttempt/ForcePass/{Id}{queryString}", _token);
    }
    public async Task<ExamAttempt> Get(string Id, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<ExamAttempt>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/ExamAttempt/Get/{Id}{queryString}", _token);
        // A supplied JsonTypeInfo is used for deserialization; otherwise the default
        // reflection-based options apply. The using above disposes the response after the body is
        // read.
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<ExamAttempt>(_token): await result.Content?.ReadFromJsonAsync<ExamAttempt>(_typeInfo, _token);
    }
    public async Task Delete(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        // Sends an empty JSON object as the POST body; only the id in the path identifies the
        // record.
        await _client.PostAsJsonAsync($"/api/ExamAttempt/Delete/{Id}{queryString}", new {}, _token);
    }
    public async Task<PagedResponse<ExamAttempt>> GetPaged(int Page = 1, string? Filter = null, int PageSize = 20, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<PagedResponse<ExamAttempt>>? _typeInfo = default)
    {
        // Page and PageSize are skipped when 0, their default value, and Filter is skipped when
        // blank, so the server's defaults apply in those cases.
        if(Page != default)
            queryString = queryString.Add("Page", Page.ToString());
        if(! string.IsNullOrWhiteSpace(Filter))
            queryString = queryString.Add("Filter", Filter.ToString());
        if(PageSize != default)
            queryString = queryString.Add("PageSize", PageSize.ToString());
        // For example, Page 2 with no Filter and PageSize 20 gives
        // "/api/ExamAttempt/GetPaged?Page=2&PageSize=20", and any existing query parameters come
        // first.
        using var result = await _client.GetAsync($"/api/ExamAttempt/GetPaged{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<PagedResponse<ExamAttempt>>(_token): await result.Content?.ReadFromJsonAsync<PagedResponse<ExamAttempt>>(_typeInfo, _token);
    }
    public async Task<ExamAttempt> Update(ExamAttempt input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<ExamAttempt>? _typeInfo = default)
    {
        // Update, Save and Add each post the whole entity as JSON and return the ExamAttempt the
        // server sends back, not the input.
        using var result = await _client.PostAsJsonAsync($"/api/ExamAttempt/Update{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<ExamAttempt>(_token): await result.Content?.ReadFromJsonAsync<ExamAttempt>(_typeInfo, _token);
    }
    public async Task<ExamAttempt> Save(ExamAttempt input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<ExamAttempt>? _typeInfo = default)
    {
        using var result = await _client.PostAsJsonAsync($"/api/ExamAttempt/Save{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<ExamAttempt>(_token): await result.Content?.ReadFromJsonAsync<ExamAttempt>(_typeInfo, _token);
    }
    public async Task<ExamAttempt> Add(ExamAttempt input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<ExamAttempt>? _typeInfo = default)
    {
        using var result = await _client.PostAsJsonAsync($"/api/ExamAttempt/Add{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<ExamAttempt>(_token): await result.Content?.ReadFromJsonAsync<ExamAttempt>(_typeInfo, _token);
    }
}
