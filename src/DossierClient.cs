/*
 * Calls the api/Dossier endpoints through an injected HttpClient, with one async method per
 * endpoint. Each method builds a root-relative path plus the caller's query string, then
 * deserializes the JSON response, using optional JsonTypeInfo metadata when one is given. Every
 * request is a GET, including the one that submits a promotion packet, whose response is
 * discarded.
 */
using FENRADEX.MainWebsite.Web.Shared;
using FENRADEX.MainWebsite.Web.Shared.DTO;
using FENRADEX.Rhodius.Domain;
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Http;
using System.Net.Http.Json;
using System.Text.Json.Serialization.Metadata;

namespace FENRADEX.MainWebsite.Web.Client
{
	public class DossierClient
	{
		/// <summary>
		/// Supplied by the caller and not disposed here; it is the only state the methods share.
		/// </summary>
		private readonly HttpClient _client;

		public DossierClient(HttpClient client)
		{
			_client = client;
		}

		public async Task<GoLive.Blazor.Controls.PagedResponse<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited2>> GetDossierHopsForUser(
			string Id,

			System.Int32 Page = 1,

			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<GoLive.Blazor.Controls.PagedResponse<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited2>> _typeInfo = default)
		{
			// Page is added unless it is zero, so the default sends Page=1. Id becomes a path
			// segment: for example, Id "u1" with Page 3 requests
			// /api/Dossier/GetDossierHopsForUser/u1?Page=3.
			if (Page != 0)
			{
				queryString = queryString.Add("Page", Page.ToString());
			}
			using var result = await _client.GetAsync('/' + $"api/Dossier/GetDossierHopsForUser/{Id}{queryString}", _token);
			// The status code is not checked before the body is parsed as a paged response.
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited2>>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<GoLive.Blazor.Controls.PagedResponse<FENRADEX.MainWebsite.Web.Shared.DTO.HopLimited2>>(_token);
		}

		public async Task<FENRADEX.MainWebsite.Web.Shared.Dossier> GetDossier(
			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.Dossier> _typeInfo = default)
		{
			// Takes no Id, unlike GetDossierHopsForUser, so only queryString can add parameters to
			// this request.
			using var result = await _client.GetAsync('/' + $"api/Dossier/GetDossier{queryString}", _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.Dossier>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.Dossier>(_token);
		}

		public async Task<FENRADEX.MainWebsite.Web.Shared.PromotionRequirements> GetPromotionRequirements(
			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.MainWebsite.Web.Shared.PromotionRequirements> _typeInfo = default)
		{
			using var result = await _client.GetAsync('/' + $"api/Dossier/GetPromotionRequirements{queryString}", _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.PromotionRequirements>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.MainWebsite.Web.Shared.PromotionRequirements>(_token);
		}

		public async Task SubmitPromotionPacket(
			QueryString queryString = default,

			System.Threading.CancellationToken _token = default)
		{
			// The submission is triggered by a GET whose response is neither read nor checked. A
			// failing status code therefore does not reach the caller, though transport errors and
			// cancellation still throw.
			await _client.GetAsync('/' + $"api/Dossier/SubmitPromotionPacket{queryString}", _token);
		}

		public async Task<FENRADEX.Rhodius.Domain.PromotionPacket> GetLatestPromotionPacket(
			QueryString queryString = default,

			System.Threading.CancellationToken _token = default,

			JsonTypeInfo<FENRADEX.Rhodius.Domain.PromotionPacket> _typeInfo = default)
		{
			// As elsewhere, the body is parsed without checking the status code. With _typeInfo
			// null, the default reflection-based options are used.
			using var result = await _client.GetAsync('/' + $"api/Dossier/GetLatestPromotionPacket{queryString}", _token);
			return _typeInfo is not null ? await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<FENRADEX.Rhodius.Domain.PromotionPacket>(_token);
		}


	}
}
