/*
 * Reads and writes Rank records through a server's /api/Rank routes over one HttpClient. The URL
 * for each call comes from a fixed route plus an optional query string. Only GetPaged builds the
 * query itself, from its page, filter and size arguments. Replies other than Delete's are
 * deserialized into Rank objects or a paged response of them.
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
using FENRADEX.Rhodius.Domain;
using GoLive.Blazor.Controls;

namespace FENRADEX.MainWebsite.Web.Client
{
  public class RankClient 
  {

    /// <summary>
    /// All methods share this one client. HttpClient supports concurrent requests, so calls can
    /// overlap.
    /// </summary>
    private readonly HttpClient _client;

    public RankClient(
      HttpClient client
      )
    {
      _client = client;
    }
    
    /// <summary>
    /// A non-default queryString always starts with "?", since the QueryString type requires that
    /// leading character, so it joins the path directly. A default value adds nothing.
    /// </summary>
    public async Task<FENRADEX.Rhodius.Domain.Rank> Get(
      string Id,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.Rank> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.GetAsync($"/api/Rank/Get/{Id}{queryString}", _token);

      // The status code is not read. An error reply's body is handed to the JSON reader like any
      // other, and a body that does not match Rank makes ReadFromJsonAsync throw JsonException.
      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_typeInfo, _token));
    }
    
    public async Task Delete(
      string Id,
      QueryString queryString = default,
      CancellationToken _token = default
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Rank/Delete/{Id}{queryString}",
        new { },
        _token
      );
    }
    
    public async Task<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Rank>> GetPaged(
      int Page = 1,
      string Filter = null,
      int PageSize = 20,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Rank>> _typeInfo = null
      )
    {

      if (Page != default)
        queryString = queryString.Add("Page", Page.ToString());

      // A null, empty or whitespace-only Filter adds no key, so a blank search box lists
      // everything the server returns unfiltered.
      if (!string.IsNullOrWhiteSpace(Filter))
        queryString = queryString.Add("Filter", Filter.ToString());

      if (PageSize != default)
        queryString = queryString.Add("PageSize", PageSize.ToString());

      using HttpResponseMessage result = await _client.GetAsync($"/api/Rank/GetPaged{queryString}", _token);

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Rank>>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Rank>>(_typeInfo, _token));
    }
    
    public async Task<FENRADEX.Rhodius.Domain.Rank> Update(
      FENRADEX.Rhodius.Domain.Rank input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.Rank> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Rank/Update{queryString}",
        input,
        _token
      );

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_typeInfo, _token));
    }
    
    public async Task<FENRADEX.Rhodius.Domain.Rank> Save(
      FENRADEX.Rhodius.Domain.Rank input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.Rank> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Rank/Save{queryString}",
        input,
        _token
      );

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_typeInfo, _token));
    }
    
    /// <summary>
    /// Add, Save and Update differ here only in the route segment; the body, the token handling and
    /// the reply parsing are the same.
    /// </summary>
    public async Task<FENRADEX.Rhodius.Domain.Rank> Add(
      FENRADEX.Rhodius.Domain.Rank input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.Rank> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/Rank/Add{queryString}",
        input,
        _token
      );

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Rank>(_typeInfo, _token));
    }
    

  }
}
