/*
 * Wraps one HttpClient in typed calls to the /api/Hop endpoints. Each method builds a relative URL
 * from its route, an optional Id path segment and a QueryString, then sends either a GET or a POST
 * with a JSON body. Methods with a result read the response body back as JSON. Callers may pass
 * three optional things: a QueryString that goes ahead of any parameters the method appends, a
 * CancellationToken that reaches both the send and the read, and a JsonTypeInfo that deserializes
 * with source-generated metadata instead of reflection. No state is kept between calls apart from
 * the injected client.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using GoLive.Blazor.Controls;

namespace FENRADEX.MainWebsite.Web.Client
{
    public class HopClient
    {
        /// <summary>
        /// Shared by every call and never disposed here, so its lifetime belongs to whoever passed
        /// it in; relative routes resolve against its BaseAddress.
        /// </summary>
        private readonly HttpClient _client;
        public HopClient(HttpClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Id is interpolated into the path as given, and a default QueryString prints as an empty
        /// string, so GetLimited("42") requests /api/Hop/GetLimited/42.
        /// </summary>
        public async Task<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited> GetLimited(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.GetAsync($"/api/Hop/GetLimited/{Id}{queryString}", _token);
            // A supplied JsonTypeInfo lets System.Text.Json deserialize without reflection;
            // otherwise the generic overload uses the web defaults of System.Net.Http.Json. The
            // using declaration disposes the response only after this awaited read returns, and
            // the same branch recurs in every typed method below.
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>(_token);
        }
        /// <summary>
        /// The response is awaited but neither read nor inspected, so only a failed send or a
        /// cancellation reaches the caller, as an exception.
        /// </summary>
        public async Task AdvertiseHop(string Id, QueryString queryString = default, CancellationToken _token = default)
        {
            await _client.GetAsync($"/api/Hop/AdvertiseHop/{Id}{queryString}", _token);
        }

        public async Task<FENRADEX.Rhodius.Domain.AfterActionReport> GetAARForHop(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.AfterActionReport> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.GetAsync($"/api/Hop/GetAARForHop/{Id}{queryString}", _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.AfterActionReport>(_token);
        }

        public async Task<PagedResponse<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>> GetPagedLimited(int Page = 1, bool previous = false, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<PagedResponse<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>> _typeInfo = default)
        {
            // Page 0 drops the Page parameter, and previous is added only when true, in
            // bool.ToString form. So GetPagedLimited(3, true) appends Page=3&previous=True after
            // any caller query, using ? or & as needed. If the caller's queryString already holds
            // Page, both values are sent.
            if (Page != 0)
                queryString = queryString.Add("Page", Page.ToString());
            if (previous != false)
                queryString = queryString.Add("previous", previous.ToString());
            using HttpResponseMessage result = await _client.GetAsync($"/api/Hop/GetPagedLimited{queryString}", _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<PagedResponse<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited>>(_token);
        }
        public async Task<FENRADEX.Rhodius.Domain.Hop> Get(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.Hop> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.GetAsync($"/api/Hop/Get/{Id}{queryString}", _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Hop>(_token);
        }
        public async Task<PagedResponse<FENRADEX.Rhodius.Domain.Hop>> GetPaged(int Page = 1, string Filter = default, int PageSize = 20, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<PagedResponse<FENRADEX.Rhodius.Domain.Hop>> _typeInfo = default)
        {
            // With the defaults, GetPaged() sends ?Page=1&PageSize=20, while GetPaged(2, "red")
            // sends ?Page=2&Filter=red&PageSize=20. A Page or PageSize of 0 omits that parameter,
            // a blank or whitespace Filter is left out, and QueryString.Add URL-encodes each
            // value.
            if (Page != 0)
                queryString = queryString.Add("Page", Page.ToString());
            if (!string.IsNullOrWhiteSpace(Filter))
                queryString = queryString.Add("Filter", Filter.ToString());
            if (PageSize != 0)
                queryString = queryString.Add("PageSize", PageSize.ToString());
            using HttpResponseMessage result = await _client.GetAsync($"/api/Hop/GetPaged{queryString}", _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<PagedResponse<FENRADEX.Rhodius.Domain.Hop>>(_token);
        }
        public async Task<FENRADEX.Rhodius.Domain.Hop> AddVerifiedAttendee(string Id, string UserId, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.Hop> _typeInfo = default)
        {
            // UserId travels in the query string, not the body, and a blank UserId is left out
            // entirely; the POST body is an empty JSON object {}.
            if (!string.IsNullOrWhiteSpace(UserId))
                queryString = queryString.Add("UserId", UserId.ToString());
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Hop/AddVerifiedAttendee/{Id}{queryString}", new { }, _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Hop>(_token);
        }
        /// <summary>
        /// Update, Save and Add below differ only in their route: each serializes the whole input
        /// as the POST body and returns the Hop parsed from the response.
        /// </summary>
        public async Task<FENRADEX.Rhodius.Domain.Hop> Update(FENRADEX.Rhodius.Domain.Hop input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.Hop> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Hop/Update{queryString}", input, _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Hop>(_token);
        }
        public async Task<FENRADEX.Rhodius.Domain.Hop> Save(FENRADEX.Rhodius.Domain.Hop input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.Hop> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Hop/Save{queryString}", input, _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Hop>(_token);
        }
        public async Task<FENRADEX.Rhodius.Domain.Hop> Add(FENRADEX.Rhodius.Domain.Hop input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<FENRADEX.Rhodius.Domain.Hop> _typeInfo = default)
        {
            using HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Hop/Add{queryString}", input, _token);
            if (_typeInfo != null)
                return await result.Content.ReadFromJsonAsync(_typeInfo, _token);
            else
                return await result.Content.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Hop>(_token);
        }

        /// <summary>
        /// The nominations list becomes the JSON array body of the POST; the returned message is
        /// discarded unread, as in AdvertiseHop.
        /// </summary>
        public async Task SubmitPoints(string Id, List<FENRADEX.Rhodius.Domain.HopPointNomination> nominations, QueryString queryString = default, CancellationToken _token = default)
        {
            await _client.PostAsJsonAsync($"/api/Hop/SubmitPoints/{Id}{queryString}", nominations, _token);
        }

        /// <summary>
        /// Deletion goes out as a POST with an empty {} body rather than an HTTP DELETE, and the
        /// response is discarded unread.
        /// </summary>
        public async Task Delete(string Id, QueryString queryString = default, CancellationToken _token = default)
        {
            await _client.PostAsJsonAsync($"/api/Hop/Delete/{Id}{queryString}", new { }, _token);
        }
    }
}
