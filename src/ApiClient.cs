/*
 * Groups typed HTTP wrappers that all share one injected HttpClient, with one wrapper per API area
 * exposed as a read-only property. Each AfterActionReportClient method builds a route of the form
 * "/api/AfterActionReport/<Action>", adding an id segment and the caller's QueryString where the
 * method takes them. Requests go out as GET, or as POST with a JSON body, and replies are read
 * with System.Net.Http.Json. The methods that return data deserialize the reply and then dispose
 * it, and the methods that return only a Task do not read the reply.
 */
using System.Net.Http.Json;
using GoLive.Blazor.Controls;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Serialization.Metadata;
using FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Client
{
    public class ApiClient
    {
        /// <summary>
        /// Every wrapper gets the same HttpClient instance, so any base address, default headers or
        /// handlers set on it apply to all of them.
        /// </summary>
        public ApiClient(HttpClient client)
        {
            AfterActionReport = new AfterActionReportClient(client);
            Application = new ApplicationClient(client);
            Authentication = new AuthenticationClient(client);
            Award = new AwardClient(client);
            BuiltIn = new BuiltInClient(client);
            Candidate = new CandidateClient(client);
            Course = new CourseClient(client);
            Dossier = new DossierClient(client);
            Exam = new ExamClient(client);
            ExamAttempt = new ExamAttemptClient(client);
            FleetShip = new FleetShipClient(client);
            Herald = new HeraldClient(client);
            Hop = new HopClient(client);
            HopType = new HopTypeClient(client);
            Location = new LocationClient(client);
            PromotionPacket = new PromotionPacketClient(client);
            Rank = new RankClient(client);
            Ship = new ShipClient(client);
        }
        public AfterActionReportClient AfterActionReport { get; }
        public ApplicationClient Application { get; }
        public AuthenticationClient Authentication { get; }
        public AwardClient Award { get; }
        public BuiltInClient BuiltIn { get; }
        public CandidateClient Candidate { get; }
        public CourseClient Course { get; }
        public DossierClient Dossier { get; }
        public ExamClient Exam { get; }
        public ExamAttemptClient ExamAttempt { get; }
        public FleetShipClient FleetShip { get; }
        public HeraldClient Herald { get; }
        public HopClient Hop { get; }
        public HopTypeClient HopType { get; }
        public LocationClient Location { get; }
        public PromotionPacketClient PromotionPacket { get; }
        public RankClient Rank { get; }
        public ShipClient Ship { get; }
    }

    public class AfterActionReportClient
    {
        /// <summary>
        /// Supplied by ApiClient and shared with the other wrappers; this class never disposes it.
        /// </summary>
        private readonly HttpClient _client;

        public AfterActionReportClient(HttpClient client) { _client = client; }

        /// <summary>
        /// Id is placed into the path as given, and an empty QueryString adds nothing, so Get("7")
        /// requests "/api/AfterActionReport/GetAARsForHop/7".
        /// </summary>
        public async Task<List<AfterActionReport>?> GetAARsForHop(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<List<AfterActionReport>>? _typeInfo = null)
        {
            HttpResponseMessage result = await _client.GetAsync($"/api/AfterActionReport/GetAARsForHop/{Id}{queryString}", _token);

            // When _typeInfo is supplied, the metadata-based overload deserializes without
            // reflection; otherwise the reflection-based overload is used. The read is awaited
            // inside try, so the response is disposed only after the body has been consumed.
            try { return _typeInfo is { } ? await result.Content?.ReadFromJsonAsync<List<AfterActionReport>>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<List<AfterActionReport>>(_token); }
            finally { result?.Dispose(); }
        }

        /// <summary>
        /// Nominations is serialized as the JSON request body; the reply is not read, so the method
        /// returns no server result.
        /// </summary>
        public async Task CloseOutHop(string Id, List<HopPointNomination> Nominations, QueryString queryString = default, CancellationToken _token = default)
        {
            await _client.PostAsJsonAsync($"/api/AfterActionReport/CloseOutHop/{Id}{queryString}", Nominations, _token);
        }

        public async Task<AfterActionReport?> Get(string Id, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<AfterActionReport>? _typeInfo = null)
        {
            HttpResponseMessage result = await _client.GetAsync($"/api/AfterActionReport/Get/{Id}{queryString}", _token);

            try { return _typeInfo is { } ? await result.Content?.ReadFromJsonAsync<AfterActionReport>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<AfterActionReport>(_token); }
            finally { result?.Dispose(); }
        }

        /// <summary>
        /// Sends a POST with an empty JSON object "{}" as the body rather than an HTTP DELETE; the
        /// id travels only in the path.
        /// </summary>
        public async Task Delete(string Id, QueryString queryString = default, CancellationToken _token = default)
        {
            await _client.PostAsJsonAsync($"/api/AfterActionReport/Delete/{Id}{queryString}", new { }, _token);
        }

        /// <summary>
        /// Parameters equal to their defaults are skipped: a Page or PageSize of 0 or a blank
        /// Filter is left out of the query. GetPaged(2, "abc") with no incoming queryString
        /// requests "/api/AfterActionReport/GetPaged?Page=2&amp;Filter=abc&amp;PageSize=20". Added
        /// pairs follow any that the caller already put in queryString.
        /// </summary>
        public async Task<PagedResponse<AfterActionReport>?> GetPaged(int Page = 1, string? Filter = default, int PageSize = 20, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<PagedResponse<AfterActionReport>>? _typeInfo = null)
        {
            if (Page != default)
                queryString = queryString.Add(nameof(Page), Page.ToString());

            if (!string.IsNullOrWhiteSpace(Filter))
                queryString = queryString.Add(nameof(Filter), Filter.ToString());

            if (PageSize != default)
                queryString = queryString.Add(nameof(PageSize), PageSize.ToString());

            HttpResponseMessage result = await _client.GetAsync($"/api/AfterActionReport/GetPaged{queryString}", _token);

            try { return _typeInfo is { } ? await result.Content?.ReadFromJsonAsync<PagedResponse<AfterActionReport>>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<PagedResponse<AfterActionReport>>(_token); }
            finally { result?.Dispose(); }
        }

        /// <summary>
        /// The whole input object is posted as JSON, and the object the server sends back is
        /// returned, which may be null.
        /// </summary>
        public async Task<AfterActionReport?> Update(AfterActionReport input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<AfterActionReport>? _typeInfo = null)
        {
            HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/AfterActionReport/Update{queryString}", input, _token);

            try { return _typeInfo is { } ? await result.Content?.ReadFromJsonAsync<AfterActionReport>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<AfterActionReport>(_token); }
            finally { result?.Dispose(); }
        }

        /// <summary>
        /// Same request and reply handling as Update; only the route differs.
        /// </summary>
        public async Task<AfterActionReport?> Save(AfterActionReport input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<AfterActionReport>? _typeInfo = null)
        {
            HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/AfterActionReport/Save{queryString}", input, _token);

            try { return _typeInfo is { } ? await result.Content?.ReadFromJsonAsync<AfterActionReport>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<AfterActionReport>(_token); }
            finally { result?.Dispose(); }
        }

        /// <summary>
        /// Same request and reply handling as Update and Save, but posted to the Add route.
        /// </summary>
        public async Task<AfterActionReport?> Add(AfterActionReport input, QueryString queryString = default, CancellationToken _token = default, JsonTypeInfo<AfterActionReport>? _typeInfo = null)
        {
            HttpResponseMessage result = await _client.PostAsJsonAsync($"/api/AfterActionReport/Add{queryString}", input, _token);

            try { return _typeInfo is { } ? await result.Content?.ReadFromJsonAsync<AfterActionReport>(_typeInfo, _token) : await result.Content?.ReadFromJsonAsync<AfterActionReport>(_token); }
            finally { result?.Dispose(); }
        }
    }
}
