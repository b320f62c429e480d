/*
 * Calls the award routes over one shared HttpClient. Get and GetPaged read data. Add, Save and
 * Update post an Award as JSON and return the Award parsed from the response rather than the input
 * object. Delete posts an empty object and reads nothing back. GetPaged turns its parameters into
 * query values before sending. The read methods parse the body without checking the status code.
 */
#nullable enable
#pragma warning disable NS5001

namespace FENRADEX.MainWebsite.Web.Client
{
    public class AwardClient
    {
        /// <summary>
        /// All routes are relative paths rooted at a slash, so the client must carry a BaseAddress.
        /// </summary>
        private readonly System.Net.Http.HttpClient _client;

        /// <param name="client">HttpClient instance used to send requests.</param>
        public AwardClient(System.Net.Http.HttpClient client)
        {
            _client = client;
        }

        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// Id is inserted as a path segment as given, so Id "7" requests /api/Award/Get/7.
        /// </summary>
        public async System.Threading.Tasks.Task<FENRADEX.Rhodius.Domain.Award> Get(string Id, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.Rhodius.Domain.Award>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/Award/Get/{Id}{queryString}", _token);
            try
            {
                // With a JsonTypeInfo the caller's metadata drives deserialization; without one
                // the web defaults (camelCase, case-insensitive) apply.
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_token)!;

            }
            finally
            {
                // The response is disposed only once the awaited read has finished.
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109

        #pragma warning disable 109 // SonarQube needs declaring new here.
        public async System.Threading.Tasks.Task Delete(string Id, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default)
        {
            // The body is an empty JSON object, {}. The task completes when the response arrives,
            // and its status is not examined.
            await _client.PostAsJsonAsync($"/api/Award/Delete/{Id}{queryString}", new { }, _token);
        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        public async System.Threading.Tasks.Task<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Award>> GetPaged(int Page = 1, string? Filter = null, int PageSize = 20, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Award>>? _typeInfo = null)
        {
            // Page is sent unless it is 0. With the defaults the query becomes
            // ?Page=1&PageSize=20.
            if (Page != 0) queryString = queryString.Add("Page", Page!.ToString()!);
            // A null or whitespace filter is omitted. Filter "gold" sits between the other two:
            // ?Page=1&Filter=gold&PageSize=20.
            if (!string.IsNullOrWhiteSpace(Filter)) queryString = queryString.Add("Filter", Filter!.ToString()!);
            // PageSize 0 drops the parameter, as Page 0 does; negative values are still sent as
            // written.
            if (PageSize != 0) queryString = queryString.Add("PageSize", PageSize!.ToString()!);
            // Any values already in the caller's query string come first, because Add appends
            // after them.
            System.Net.Http.HttpResponseMessage result = await _client.GetAsync($"/api/Award/GetPaged{queryString}", _token);
            try
            {
                // Supplied metadata must describe PagedResponse<Award>, the type being read.
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Award>>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Award>>(_token)!;

            }
            finally
            {
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// The returned Award is whatever the server sends back, parsed from the body; the input
        /// object is not modified.
        /// </summary>
        public async System.Threading.Tasks.Task<FENRADEX.Rhodius.Domain.Award> Update(FENRADEX.Rhodius.Domain.Award input, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.Rhodius.Domain.Award>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Award/Update{queryString}", input, _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_token)!;

            }
            finally
            {
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// Same shape as Update and Add; only the route differs.
        /// </summary>
        public async System.Threading.Tasks.Task<FENRADEX.Rhodius.Domain.Award> Save(FENRADEX.Rhodius.Domain.Award input, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.Rhodius.Domain.Award>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Award/Save{queryString}", input, _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_token)!;

            }
            finally
            {
                // Disposal waits for the read to finish, so the parsed Award is complete before
                // the response is released.
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
        #pragma warning disable 109 // SonarQube needs declaring new here.
        /// <summary>
        /// As with Save, the status code is not checked before parsing.
        /// </summary>
        public async System.Threading.Tasks.Task<FENRADEX.Rhodius.Domain.Award> Add(FENRADEX.Rhodius.Domain.Award input, Microsoft.AspNetCore.Http.QueryString queryString = default, System.Threading.CancellationToken _token = default, System.Text.Json.Serialization.Metadata.JsonTypeInfo<FENRADEX.Rhodius.Domain.Award>? _typeInfo = null)
        {
            System.Net.Http.HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/Award/Add{queryString}", input, _token);
            try
            {
                if (_typeInfo != null)
                    return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_typeInfo, _token)!;
                return await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Award>(_token)!;

            }
            finally
            {
                if (result != null) result.Dispose();
            }

        }
        #pragma warning restore 109
    }

}
#pragma warning restore 1591
