/*
 * Moves Location records between this app and a server's /api/Location endpoints, using one
 * injected HttpClient. Each method builds a relative URL and adds any query string the caller
 * passed. It then issues one GET or POST and, except for Delete, parses the JSON reply into its
 * return type. The client is the only state held, so the methods can be called in any order.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Components;
using FENRADEX.Dratalix.Domain;
using GoLive.Blazor.Controls;

namespace FENRADEX.MainWebsite.Web.Client
{
  public class LocationClient 
  {

    /// <summary>
    /// Every URL here is relative, so this HttpClient needs a BaseAddress; otherwise HttpClient
    /// throws InvalidOperationException on the first call.
    /// </summary>
    private readonly HttpClient _client;

    public LocationClient(
      HttpClient client
      )
    {
      _client = client;
    }
    
    /// <summary>
    /// Id is put into the path as given, without escaping, so it must be a single path segment. For
    /// example, Id "42" gives /api/Location/Get/42.
    /// </summary>
    public async Task<FENRADEX.Dratalix.Domain.Location> Get(
      string Id,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Dratalix.Domain.Location> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.GetAsync($"/api/Location/Get/{Id}{queryString}", _token);

      // Both awaits finish reading the body before the using block disposes the response.
      // Returning the task unawaited would dispose the response before the read.
      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_typeInfo, _token));
    }
    
    public async Task Delete(
      string Id,
      QueryString queryString = default,
      CancellationToken _token = default
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Location/Delete/{Id}{queryString}",
        new { },
        _token
      );
    }
    
    public async Task<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Dratalix.Domain.Location>> GetPaged(
      int Page = 1,
      string Filter = null,
      int PageSize = 20,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Dratalix.Domain.Location>> _typeInfo = null
      )
    {

      // Suppose Page is 3, Filter is "north side", PageSize is 20 and there is no incoming query.
      // The result is ?Page=3&Filter=north%20side&PageSize=20, because QueryString.Add URL-encodes
      // each name and value and keeps this order.
      if (Page != default)
        queryString = queryString.Add("Page", Page.ToString());

      if (!string.IsNullOrWhiteSpace(Filter))
        queryString = queryString.Add("Filter", Filter.ToString());

      if (PageSize != default)
        queryString = queryString.Add("PageSize", PageSize.ToString());

      using HttpResponseMessage result = await _client.GetAsync($"/api/Location/GetPaged{queryString}", _token);

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Dratalix.Domain.Location>>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Dratalix.Domain.Location>>(_typeInfo, _token));
    }
    
    public async Task<FENRADEX.Dratalix.Domain.Location> Update(
      FENRADEX.Dratalix.Domain.Location input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Dratalix.Domain.Location> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Location/Update{queryString}",
        input,
        _token
      );

      // The reply is parsed as a Location. An empty body, or one that is not valid JSON for that
      // type, makes ReadFromJsonAsync throw JsonException.
      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_typeInfo, _token));
    }
    
    public async Task<FENRADEX.Dratalix.Domain.Location> Save(
      FENRADEX.Dratalix.Domain.Location input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Dratalix.Domain.Location> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Location/Save{queryString}",
        input,
        _token
      );

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_typeInfo, _token));
    }
    
    public async Task<FENRADEX.Dratalix.Domain.Location> Add(
      FENRADEX.Dratalix.Domain.Location input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Dratalix.Domain.Location> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Location/Add{queryString}",
        input,
        _token
      );

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Dratalix.Domain.Location>(_typeInfo, _token));
    }
    

  }
}
