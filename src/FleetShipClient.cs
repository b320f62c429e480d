/*
 * A typed HTTP client for the FleetShip API. Each method builds a path from /api/FleetShip, its
 * action name, an optional Id segment and the caller's QueryString, and sends it through the
 * injected HttpClient. Methods that return something read the JSON body back as FleetShip data.
 * When a JsonTypeInfo is passed, that metadata is used for reading; otherwise the reflection-based
 * System.Text.Json default is used.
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
public class FleetShipClient
{
    /// <summary>
    /// Every path begins with '/', so it resolves against the host of the client's BaseAddress, not
    /// against any path in it.
    /// </summary>
    private readonly HttpClient _client;
    public FleetShipClient(HttpClient client)
    {
        _client = client;
    }
    /// <summary>
    /// A default QueryString renders as an empty string, and a set one renders with its leading
    /// '?', so it can be appended straight after the path.
    /// </summary>
    public async Task<List<FleetShip>?> GetFleet(QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<List<FleetShip>>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/FleetShip/GetFleet{queryString}", _token);
        // The response is disposed when the method returns, after its body has been read; a body
        // of JSON null gives null.
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_token): await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_typeInfo, _token);
    }
    public async Task<List<FleetShip>?> GetFleetForUser(string Id, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<List<FleetShip>>? _typeInfo = default)
    {
        // Id goes into the path unescaped, so it must be a single path segment with no '/', '?' or
        // '#'.
        using var result = await _client.GetAsync($"/api/FleetShip/GetFleetForUser/{Id}{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_token): await result.Content?.ReadFromJsonAsync<List<FleetShip>>(_typeInfo, _token);
    }
    public async Task<FleetShip> Get(string Id, QueryString queryString = default, CancellationToken _token = default,
    JsonTypeInfo<FleetShip>? _typeInfo = default)
    {
        using var result = await _client.GetAsync($"/api/FleetShip/Get/{Id}{queryString}", _token);
        return _typeInfo == null ? await result.Content?.ReadFromJsonAsync<FleetShip>(_token): await result.Content?.ReadFromJsonAsync<FleetShip>(_typeInfo, _token);
    }
    /// <summary>
    /// This returns once the response arrives; neither its status nor its body is read.
    /// </summary>
    public async Task DeleteShip(string Id, QueryString queryString = default, CancellationToken _token = default)
    {
        await _client.DeleteAsync($"/api/FleetShip/DeleteShip/{Id}{queryString}", _token);
    }
    /// <summary>
    /// Update, Save and Add each post the ship as a JSON body and read a ship back; they differ
    /// only in the action name in the path.
    /// </summary>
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
