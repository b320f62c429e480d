/*
 * Wraps an injected HttpClient with one async method per endpoint under api/Course. Each method
 * builds a root-relative path, appends the caller's query string and any method-specific
 * parameters, and sends a GET or a JSON POST. Methods that return data read the response body as
 * JSON, using the supplied JsonTypeInfo metadata when one is given and the default
 * reflection-based options otherwise. The methods share only the HttpClient and keep no state of
 * their own between calls.
 */
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Http;
using System.Net.Http.Json;
using System.Text.Json.Serialization.Metadata;

namespace FENRADEX.MainWebsite.Web.Client
{
	public class CourseClient
	{
		/// <summary>
		/// Supplied by the caller and not disposed here. Its BaseAddress supplies the host, and
		/// because every path starts with '/', any path segment in BaseAddress is replaced rather
		/// than extended.
		/// </summary>
		private readonly HttpClient _client;

		public CourseClient(HttpClient client)
		{
			_client = client;
		}

		public async Task<FENRADEX.MainWebsite.Web.Shared.DTO.CoursePage> GetEligibleCourses(
			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.DTO.CoursePage> _typeInfo = default)
		{
			// The status code is not inspected before reading, so whatever body arrives is parsed
			// as CoursePage. The using disposes the response after parsing finishes.
			using var result = await _client.GetAsync('/' + $"api/Course/GetEligibleCourses{queryString}", _token);
			// With _typeInfo null, the overload without metadata is used and falls back to
			// reflection-based serialization with default options.
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.DTO.CoursePage>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.DTO.CoursePage>(_token);
		}

		public async Task Unenroll(
			string Id,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default)
		{
			// The response is awaited but neither read nor checked, so the call completes whatever
			// its status code. Transport errors and cancellation still throw from GetAsync.
			await _client.GetAsync('/' + $"api/Course/Unenroll/{Id}{queryString}", _token);
		}

		public async Task<FENRADEX.Rhodius.Domain.Course> Get(
			string Id,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.Rhodius.Domain.Course> _typeInfo = default)
		{
			// Id is interpolated directly as the last path segment, ahead of any query string.
			using var result = await _client.GetAsync('/' + $"api/Course/Get/{Id}{queryString}", _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_token);
		}

		public async Task Delete(
			string Id,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default)
		{
			// Posts an empty anonymous object, which serializes to {}, so the request carries a
			// JSON body while the course is identified only by Id in the path.
			await _client.PostAsJsonAsync('/' + $"api/Course/Delete/{Id}{queryString}", new { }, _token);
		}

		public async Task<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Course>> GetPaged(
			System.Int32 Page = 1,

			System.String Filter = null,

			System.Int32 PageSize = 20,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Course>> _typeInfo = default)
		{
			// Page and PageSize are sent unless they are zero, so their defaults of 1 and 20 are
			// always sent. Filter is sent only when it has non-whitespace text. Each Add appends
			// after any pairs already in queryString and URL-encodes the value. For example,
			// GetPaged(2, "math") requests /api/Course/GetPaged?Page=2&Filter=math&PageSize=20.
			if (Page != 0)
			{
				queryString = queryString.Add("Page", Page.ToString());
			}
			if (!string.IsNullOrWhiteSpace(Filter))
			{
				queryString = queryString.Add("Filter", Filter.ToString());
			}
			if (PageSize != 0)
			{
				queryString = queryString.Add("PageSize", PageSize.ToString());
			}
			using var result = await _client.GetAsync('/' + $"api/Course/GetPaged{queryString}", _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Course>>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.Rhodius.Domain.Course>>(_token);
		}

		public async Task<FENRADEX.Rhodius.Domain.Course> Update(
			FENRADEX.Rhodius.Domain.Course input,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.Rhodius.Domain.Course> _typeInfo = default)
		{
			// input is serialized as the JSON request body, and the response JSON is read back as
			// a Course. Save and Add follow the same pattern against their own endpoints.
			using var result = await _client.PostAsJsonAsync('/' + $"api/Course/Update{queryString}", input, _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_token);
		}

		public async Task<FENRADEX.Rhodius.Domain.Course> Save(
			FENRADEX.Rhodius.Domain.Course input,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.Rhodius.Domain.Course> _typeInfo = default)
		{
			using var result = await _client.PostAsJsonAsync('/' + $"api/Course/Save{queryString}", input, _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_token);
		}

		public async Task<FENRADEX.Rhodius.Domain.Course> Add(
			FENRADEX.Rhodius.Domain.Course input,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.Rhodius.Domain.Course> _typeInfo = default)
		{
			using var result = await _client.PostAsJsonAsync('/' + $"api/Course/Add{queryString}", input, _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.Course>(_token);
		}
	}
}
