/*
 * Wraps the /api/Ship endpoints for the client. Each method builds a relative URL from its route,
 * an optional Id path segment and a query string. It then sends either a GET or a JSON POST
 * through the one injected HttpClient. Every method except Delete reads the response body back as
 * JSON. The optional JsonTypeInfo lets callers supply serialization metadata; without it, reading
 * falls back to the reflection-based overload with default web options.
 */
namespace FENRADEX.MainWebsite.Web.Client
{
    /// <summary>
    /// Client for Ship
    /// </summary>
    public class ShipClient
    {
        /// <summary>
        /// Shared by every call. Since all routes are relative, the injected client needs a
        /// BaseAddress, or HttpClient throws when sending.
        /// </summary>
        private readonly HttpClient _client;

        /// <inheritdoc />
        public ShipClient(HttpClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Retrieve a single record from its Id.
        /// </summary>
        public async Task<FENRADEX.Rhodius.Domain.Ship?> Get(string Id, Microsoft.AspNetCore.Http.QueryString queryString = default, CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::FENRADEX.Rhodius.Domain.Ship?>? _typeInfo = null)
        {
            // QueryString renders as an empty string when empty, otherwise with its leading '?',
            // so it can follow the Id directly: Id "abc" with "?x=1" gives /api/Ship/Get/abc?x=1.
            using var result = await _client.GetAsync($"/api/Ship/Get/{Id}{queryString}", _token);

            // Supplying metadata selects the ReadFromJsonAsync overload that deserializes without
            // runtime reflection over the Ship type.
            if (_typeInfo != null)
                return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_typeInfo, _token);

            return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_token);
        }

        /// <summary>
        /// Soft-delete a single record from its Id.
        /// </summary>
        public async Task Delete(string Id, Microsoft.AspNetCore.Http.QueryString queryString = default, CancellationToken _token = default)
        {
            // The body is an empty JSON object {}, and the response is disposed unread, so the
            // caller gets nothing back.
            using var result = await _client.PostAsJsonAsync($"/api/Ship/Delete/{Id}{queryString}", new object(), _token);
        }

        /// <summary>
        /// Query datasource items based on parameters.
        /// </summary>
        public async Task<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Ship?>?> GetPaged(int Page = 1, string? Filter = null, int PageSize = 20, Microsoft.AspNetCore.Http.QueryString queryString = default, CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GoLive.Blazor.Controls.PagedResponse<global::FENRADEX.Rhodius.Domain.Ship?>?>? _typeInfo = null)
        {
            // Zero counts as unset, so Page 0 is not sent. Each Add appends after any parameters
            // the caller already placed in queryString.
            if (Page != default)
                queryString = queryString.Add(nameof(Page), Page.ToString());

            // Null, empty or whitespace-only filters are left out of the query.
            if (!string.IsNullOrWhiteSpace(Filter))
                queryString = queryString.Add(nameof(Filter), Filter.ToString());

            // Worked example: Page 2, no Filter, PageSize 20 and an empty queryString give
            // ?Page=2&PageSize=20. With PageSize 0, only ?Page=2 is sent.
            if (PageSize != default)
                queryString = queryString.Add(nameof(PageSize), PageSize.ToString());

            using var result = await _client.GetAsync($"/api/Ship/GetPaged{queryString}", _token);

            if (_typeInfo != null)
                return await result.Content?.ReadFromJsonAsync<global::GoLive.Blazor.Controls.PagedResponse<global::FENRADEX.Rhodius.Domain.Ship?>?>(_typeInfo, _token);

            return await result.Content?.ReadFromJsonAsync<global::GoLive.Blazor.Controls.PagedResponse<global::FENRADEX.Rhodius.Domain.Ship?>?>(_token);
        }

        /// <summary>
        /// Updates a record based on what's passed in using Id.
        /// </summary>
        public async Task<FENRADEX.Rhodius.Domain.Ship?> Update(FENRADEX.Rhodius.Domain.Ship? input, Microsoft.AspNetCore.Http.QueryString queryString = default, CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::FENRADEX.Rhodius.Domain.Ship?>? _typeInfo = null)
        {
            // Update, Save and Add differ only in route. Each posts the input serialized as JSON
            // and reads the returned Ship from the response.
            using var result = await _client.PostAsJsonAsync($"/api/Ship/Update{queryString}", input, _token);

            if (_typeInfo != null)
                return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_typeInfo, _token);

            return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_token);
        }

        /// <summary>
        /// Updates a record based on what's passed in using Id if Id is supplied.<br /> 
        /// Creates a new record if Id isn't supplied.
        /// </summary>
        public async Task<FENRADEX.Rhodius.Domain.Ship?> Save(FENRADEX.Rhodius.Domain.Ship? input, Microsoft.AspNetCore.Http.QueryString queryString = default, CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::FENRADEX.Rhodius.Domain.Ship?>? _typeInfo = null)
        {
            using var result = await _client.PostAsJsonAsync($"/api/Ship/Save{queryString}", input, _token);

            if (_typeInfo != null)
                return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_typeInfo, _token);

            return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_token);
        }

        /// <summary>
        /// Creates a record based on what's passed in.
        /// </summary>
        public async Task<FENRADEX.Rhodius.Domain.Ship?> Add(FENRADEX.Rhodius.Domain.Ship? input, Microsoft.AspNetCore.Http.QueryString queryString = default, CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::FENRADEX.Rhodius.Domain.Ship?>? _typeInfo = null)
        {
            using var result = await _client.PostAsJsonAsync($"/api/Ship/Add{queryString}", input, _token);

            if (_typeInfo != null)
                return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_typeInfo, _token);

            return await result.Content?.ReadFromJsonAsync<global::FENRADEX.Rhodius.Domain.Ship?>(_token);
        }
    }
}
