/*
 * A typed HTTP client for the Herald API. Each call builds /api/Herald/{action}, an optional Id
 * segment and a QueryString, then sends either a GET or a JSON POST through the injected
 * HttpClient. Calls with a result read the body as DiscordUser data, a string or a PagedResponse,
 * using the given JsonTypeInfo when there is one. GetPaged and SetPoints first turn their plain
 * arguments into query parameters.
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
public class HeraldClient
{
    private readonly HttpClient _client;
    public HeraldClient(HttpClient client)
    {
        _client = client;
    }
    public async Task<DiscordUser> Get(string Id, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<DiscordUser>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/Herald/Get/{Id}{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<DiscordUser>(_token): await result.Content?.ReadFromJsonAsync<DiscordUser>(_typeInfo, _token);
    }
    public async Task RefreshDiscord(QueryString queryString = default, CancellationToken _token = default)
    {
        // The response is not read; the call only waits for it to arrive.
        await _client.GetAsync($"/api/Herald/RefreshDiscord{queryString}", _token);
    }
    public async Task<string?> VisitAlternativeSite1(QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<string>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/Herald/VisitAlternativeSite1{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<string>(_token): await result.Content?.ReadFromJsonAsync<string>(_typeInfo, _token);
    }
    /// <summary>
    /// Each argument joins the query only when it is set: Page and PageSize when they are not 0,
    /// and Filter when it is not blank. They are appended after any parameters already in
    /// queryString. For example, GetPaged(2, "ab") requests
    /// /api/Herald/GetPaged?Page=2&amp;Filter=ab&amp;PageSize=20, while passing Page 0 and PageSize
    /// 0 leaves both of them out.
    /// </summary>
    public async Task<PagedResponse<DiscordUser>> GetPaged(int Page = 1, string? Filter = null, int PageSize = 20, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<PagedResponse<DiscordUser>>? _typeInfo = default)
    {
        if(Page != default)
            queryString = queryString.Add("Page", Page.ToString());
        if(! string.IsNullOrWhiteSpace(Filter))
            queryString = queryString.Add("Filter", Filter.ToString());
        if(PageSize != default)
            queryString = queryString.Add("PageSize", PageSize.ToString());
        using var result = await _client.GetAsync($"/api/Herald/GetPaged{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<PagedResponse<DiscordUser>>(_token): await result.Content?.ReadFromJsonAsync<PagedResponse<DiscordUser>>(_typeInfo, _token);
    }
    /// <summary>
    /// A null list is serialized as a JSON null body.
    /// </summary>
    public async Task<List<DiscordUser>?> Populate(List<string>? input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<List<DiscordUser>>? _typeInfo = default)
    {
        using var result = await _client.PostAsJsonAsync($"/api/Herald/Populate{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<List<DiscordUser>>(_token): await result.Content?.ReadFromJsonAsync<List<DiscordUser>>(_typeInfo, _token);
    }
    /// <summary>
    /// The response is not read; the call only waits for it to arrive.
    /// </summary>
    public async Task Save(DiscordUser? input, QueryString queryString = default, CancellationToken _token = default)
    {
        await _client.PostAsJsonAsync($"/api/Herald/Save{queryString}", input, _token);
    }
    /// <summary>
    /// Points reach the server only as a query parameter, and 0 is left out. So SetPoints(id, 0)
    /// posts to /api/Herald/SetPoints/{id} with no Points at all, while -5 sends Points=-5.
    /// </summary>
    public async Task<DiscordUser> SetPoints(string Id, int Points, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<DiscordUser>? _typeInfo = default)
    {
        if(Points != default)
            queryString = queryString.Add("Points", Points.ToString());
        // The body is an empty JSON object, {}, because the value travels in the query.
        using var result = await _client.PostAsJsonAsync($"/api/Herald/SetPoints/{Id}{queryString}", new {}, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<DiscordUser>(_token): await result.Content?.ReadFromJsonAsync<DiscordUser>(_typeInfo, _token);
    }
}
