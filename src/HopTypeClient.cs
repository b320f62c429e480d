/*
 * Gives typed access to the /api/HopType endpoints through one injected HttpClient. Get and
 * GetPaged are sent as GET, while Delete, Update, Save and Add are sent as POST with a JSON body.
 * Each typed result is deserialized from the response body, through a caller-supplied JsonTypeInfo
 * when one is given and through the default web-style options otherwise. Caller query strings come
 * first, and any parameters a method adds are appended after them.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using GoLive.Blazor.Controls;

namespace FENRADEX.MainWebsite.Web.Client
{
    public class HopTypeClient
    {
        /// <summary>
        /// Held for the object's lifetime and never disposed here; relative routes resolve against
        /// its BaseAddress.
        /// </summary>
        private readonly HttpClient _client;
        public HopTypeClient(HttpClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Id is interpolated into the path as given, with no escaping, and is followed by the
        /// caller's query string if any.
        /// </summary>
        public async Task<FENRADEX.Rhodius.Domain.HopType> Get(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.HopType> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.GetAsync($"/api/HopType/Get/{Id}{queryString}", _token);
            // The JsonTypeInfo branch avoids reflection-based deserialization, and the using
            // declaration keeps the response alive until this awaited read has finished.
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.HopType>(_token);
        }

        /// <summary>
        /// The response is disposed through using but never read or checked, so only a send failure
        /// or cancellation surfaces; the request body is an empty JSON object.
        /// </summary>
        public async Task Delete(string Id, QueryString queryString = default, CancellationToken _token = default)
        {
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/HopType/Delete/{Id}{queryString}", new { }, _token);
        }

        public async Task<PagedResponse<FENRADEX.Rhodius.Domain.HopType>> GetPaged(int Page = 1, string Filter = default, int PageSize = 20, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<PagedResponse<FENRADEX.Rhodius.Domain.HopType>> _typeInfo = default)
        {
            // The defaults send ?Page=1&PageSize=20. A Page or PageSize of 0, or a blank Filter,
            // omits that parameter. A Page already present in the caller's queryString is sent
            // twice, since Add appends rather than replaces.
            if (Page != 0)
                queryString = queryString.Add("Page", Page.ToString());
            if (!string.IsNullOrWhiteSpace(Filter))
                queryString = queryString.Add("Filter", Filter.ToString());
            if (PageSize != 0)
                queryString = queryString.Add("PageSize", PageSize.ToString());
            using HttpResponseMessage result = await _client.GetAsync($"/api/HopType/GetPaged{queryString}", _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<PagedResponse<FENRADEX.Rhodius.Domain.HopType>>(_token);
        }
        /// <summary>
        /// Update, Save and Add share one shape: input is serialized as the POST body and the
        /// HopType in the response is returned, with only the route differing.
        /// </summary>
        public async Task<FENRADEX.Rhodius.Domain.HopType> Update(FENRADEX.Rhodius.Domain.HopType input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.HopType> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/HopType/Update{queryString}", input, _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.HopType>(_token);
        }
        public async Task<FENRADEX.Rhodius.Domain.HopType> Save(FENRADEX.Rhodius.Domain.HopType input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.HopType> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/HopType/Save{queryString}", input, _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.HopType>(_token);
        }
        public async Task<FENRADEX.Rhodius.Domain.HopType> Add(FENRADEX.Rhodius.Domain.HopType input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.HopType> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/HopType/Add{queryString}", input, _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.HopType>(_token);
        }
    }
}
