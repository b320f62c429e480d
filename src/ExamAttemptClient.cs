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
/// <summary>
/// Typed wrapper over the ExamAttempt API. Every call shares one injected HttpClient, and the
/// relative paths resolve against its BaseAddress.
/// </summary>
public class ExamAttemptClient
{
    private readonly HttpClient _client;
    public ExamAttemptClient(HttpClient client)
    {
        _client = client;
    }
    public async Task Announce(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        // The response is neither read nor status-checked, so a failed announce returns normally;
        // only transport errors or cancellation throw.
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
        // Id is inserted into the path without escaping, so an Id containing '/', '?' or '#'
        // changes the route or query. The using disposes the response once the body has been read.
        using var result = await _client.GetAsync($"/api/ExamAttempt/Get/{Id}{queryString}", _token);
        // The status code is not checked before reading, so an error reply is parsed as an
        // ExamAttempt and throws JsonException if its body is not matching JSON. Passing _typeInfo
        // uses source-generated metadata instead of reflection.
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<ExamAttempt>(_token): await result.Content?.ReadFromJsonAsync<ExamAttempt>(_typeInfo, _token);
    }
    public async Task Delete(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        // Delete goes out as a POST with an empty JSON object body, not as an HTTP DELETE; the
        // reply is ignored.
        await _client.PostAsJsonAsync($"/api/ExamAttempt/Delete/{Id}{queryString}", new {}, _token);
    }
    public async Task<PagedResponse<ExamAttempt>> GetPaged(int Page = 1, string? Filter = null, int PageSize = 20, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<PagedResponse<ExamAttempt>>? _typeInfo = default)
    {
        // The 0 check means Page = 0 is never sent, so the server falls back to its own default;
        // any non-zero value, negative included, is added. Default Page = 1 is therefore always
        // sent unless 0 is passed.
        if(Page != default)
            queryString = queryString.Add("Page", Page.ToString());
        // Null, empty or whitespace-only filters are dropped; any other filter is sent as typed,
        // and QueryString.Add encodes it.
        if(! string.IsNullOrWhiteSpace(Filter))
            queryString = queryString.Add("Filter", Filter.ToString());
        // As with Page, PageSize = 0 is left out of the query; the default of 20 is otherwise
        // always sent.
        if(PageSize != default)
            queryString = queryString.Add("PageSize", PageSize.ToString());
        // The parameters added above are appended after any values the caller already put in
        // queryString, so a caller-supplied Page ends up duplicated in the URL.
        using var result = await _client.GetAsync($"/api/ExamAttempt/GetPaged{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<PagedResponse<ExamAttempt>>(_token): await result.Content?.ReadFromJsonAsync<PagedResponse<ExamAttempt>>(_typeInfo, _token);
    }
    public async Task<ExamAttempt> Update(ExamAttempt input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<ExamAttempt>? _typeInfo = default)
    {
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
/// <summary>
/// Typed wrapper over the FleetShip API; same request and response rules as ExamAttemptClient.
/// </summary>
public class FleetShipClient
{
    private readonly HttpClient _client;
    public FleetShipClient(HttpClient client)
    {
        _client = client;
    }
    /// <summary>
    /// A JSON body of literal null makes this return null, hence the nullable return type.
    /// </summary>
    public async Task<List<FleetShip>?> GetFleet(QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<List<FleetShip>>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/FleetShip/GetFleet{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_token): await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_typeInfo, _token);
    }
    public async Task<List<FleetShip>?> GetFleetForUser(string Id, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<List<FleetShip>>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/FleetShip/GetFleetForUser/{Id}{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_token): await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_typeInfo, _token);
    }
    public async Task<FleetShip> Get(string Id, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<FleetShip>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/FleetShip/Get/{Id}{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<FleetShip>(_token): await result.Content?.ReadFromJsonAsync<FleetShip>(_typeInfo, _token);
    }
    public async Task DeleteShip(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        // Unlike ExamAttemptClient.Delete, this one uses HTTP DELETE; the response is ignored.
        await _client.DeleteAsync($"/api/FleetShip/DeleteShip/{Id}{queryString}", _token);
    }
    public async Task<FleetShip> Update(FleetShip input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<FleetShip>? _typeInfo = default)
    {
        using var result = await _client.PostAsJsonAsync($"/api/FleetShip/Update{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<FleetShip>(_token): await result.Content?.ReadFromJsonAsync<FleetShip>(_typeInfo, _token);
    }
    public async Task<FleetShip> Save(FleetShip input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<FleetShip>? _typeInfo = default)
    {
        using var result = await _client.PostAsJsonAsync($"/api/FleetShip/Save{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<FleetShip>(_token): await result.Content?.ReadFromJsonAsync<FleetShip>(_typeInfo, _token);
    }
    public async Task<FleetShip> Add(FleetShip input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<FleetShip>? _typeInfo = default)
    {
        using var result = await _client.PostAsJsonAsync($"/api/FleetShip/Add{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<FleetShip>(_token): await result.Content?.ReadFromJsonAsync<FleetShip>(_typeInfo, _token);
    }
}
/// <summary>
/// Typed wrapper over the Herald API for DiscordUser records.
/// </summary>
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
        await _client.GetAsync($"/api/Herald/RefreshDiscord{queryString}", _token);
    }
    public async Task<string?> VisitAlternativeSite1(QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<string>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/Herald/VisitAlternativeSite1{queryString}", _token);
        // The body must be a JSON string literal (quoted), not plain text, or reading it throws.
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<string>(_token): await result.Content?.ReadFromJsonAsync<string>(_typeInfo, _token);
    }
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
    public async Task<List<DiscordUser>?> Populate(List<string>? input, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<List<DiscordUser>>? _typeInfo = default)
    {
        // A null input list is sent as a JSON null body.
        using var result = await _client.PostAsJsonAsync($"/api/Herald/Populate{queryString}", input, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<List<DiscordUser>>(_token): await result.Content?.ReadFromJsonAsync<List<DiscordUser>>(_typeInfo, _token);
    }
    public async Task Save(DiscordUser? input, QueryString queryString = default, CancellationToken _token = default)
    {
        // The reply is discarded, so server-side failures of this save are silent.
        await _client.PostAsJsonAsync($"/api/Herald/Save{queryString}", input, _token);
    }
    public async Task<DiscordUser> SetPoints(string Id, int Points, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<DiscordUser>? _typeInfo = default)
    {
        // Points = 0 is never added to the query, so setting a member's points to zero sends no
        // Points value at all and the server sees it as absent rather than zero.
        if(Points != default)
            queryString = queryString.Add("Points", Points.ToString());
        // The empty object is only there to give the POST a JSON body; the data travels in the
        // path and query.
        using var result = await _client.PostAsJsonAsync($"/api/Herald/SetPoints/{Id}{queryString}", new {}, _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<DiscordUser>(_token): await result.Content?.ReadFromJsonAsync<DiscordUser>(_typeInfo, _token);
    }
}
