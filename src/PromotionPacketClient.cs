/*
 * Sends PromotionPacket records to and from a server's /api/PromotionPacket routes through a
 * shared HttpClient. Get and GetPaged use GET, while Delete, Update, Save and Add POST a JSON
 * body. Every method except Delete deserializes the reply body into its return type. Apart from
 * the client, nothing is stored, and no call depends on another having run first.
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
  public class PromotionPacketClient 
  {

    private readonly HttpClient _client;

    /// <summary>
    /// The caller supplies the HttpClient and this class never disposes it, so the client's
    /// lifetime stays with whoever created it.
    /// </summary>
    public PromotionPacketClient(
      HttpClient client
      )
    {
      _client = client;
    }
    
    public async Task<FENRADEX.Rhodius.Domain.PromotionPacket> Get(
      string Id,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.PromotionPacket> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.GetAsync($"/api/PromotionPacket/Get/{Id}{queryString}", _token);

      // With no _typeInfo, the reflection-based serializer runs with web defaults (camelCase
      // names, case-insensitive matching). Passing source-generated metadata avoids that
      // reflection, which matters where unused code is trimmed.
      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_typeInfo, _token));
    }
    
    /// <summary>
    /// Posts an empty JSON object "{}" as the body. The response is disposed without being read, so
    /// neither its status nor its body reaches the caller.
    /// </summary>
    public async Task Delete(
      string Id,
      QueryString queryString = default,
      CancellationToken _token = default
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/PromotionPacket/Delete/{Id}{queryString}",
        new { },
        _token
      );
    }
    
    public async Task<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.PromotionPacket>> GetPaged(
      int Page = 1,
      string Filter = null,
      int PageSize = 20,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.PromotionPacket>> _typeInfo = null
      )
    {

      // These checks compare against default, so a Page or PageSize of 0 adds no key and leaves
      // the choice to the server. With the default arguments, the query becomes
      // ?Page=1&PageSize=20.
      if (Page != default)
        queryString = queryString.Add("Page", Page.ToString());

      if (!string.IsNullOrWhiteSpace(Filter))
        queryString = queryString.Add("Filter", Filter.ToString());

      if (PageSize != default)
        queryString = queryString.Add("PageSize", PageSize.ToString());

      using HttpResponseMessage result = await _client.GetAsync($"/api/PromotionPacket/GetPaged{queryString}", _token);

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.PromotionPacket>>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.PromotionPacket>>(_typeInfo, _token));
    }
    
    /// <summary>
    /// input is serialized by reflection with web defaults. _typeInfo covers only reading the
    /// reply, not writing the request.
    /// </summary>
    public async Task<FENRADEX.Rhodius.Domain.PromotionPacket> Update(
      FENRADEX.Rhodius.Domain.PromotionPacket input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.PromotionPacket> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/PromotionPacket/Update{queryString}",
        input,
        _token
      );

      // _token cancels the POST and the body read alike.
      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_typeInfo, _token));
    }
    
    public async Task<FENRADEX.Rhodius.Domain.PromotionPacket> Save(
      FENRADEX.Rhodius.Domain.PromotionPacket input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.PromotionPacket> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/PromotionPacket/Save{queryString}",
        input,
        _token
      );

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_typeInfo, _token));
    }
    
    public async Task<FENRADEX.Rhodius.Domain.PromotionPacket> Add(
      FENRADEX.Rhodius.Domain.PromotionPacket input,
      QueryString queryString = default,
      CancellationToken _token = default,
      JsonTypeInfo<FENRADEX.Rhodius.Domain.PromotionPacket> _typeInfo = null
      )
    {
      using HttpResponseMessage result = await _client.PostAsJsonAsync(
        $"/api/PromotionPacket/Add{queryString}",
        input,
        _token
      );

      if (_typeInfo == null)
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_token));
      else
        return await (result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_typeInfo, _token));
    }
    

  }
}
