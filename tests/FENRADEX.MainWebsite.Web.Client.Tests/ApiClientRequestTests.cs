/*
 * Checks the paths, methods and bodies that the typed clients of ApiClient send. ApiClient gets an
 * HttpClient whose handler records each request and answers every one with the same JSON body.
 * Each test makes its calls and then compares the recorded requests in the order they were sent.
 */
using System.Net;
using System.Text;
using FENRADEX.MainWebsite.Web.Client;

namespace FENRADEX.MainWebsite.Web.Client.Tests;

/// <summary>The rules the typed clients apply when they form a request.</summary>
public class ApiClientRequestTests
{
    /// <summary>
    /// Replaces the network: it records each request and replies 200 with the body given to Create.
    /// Any call that reads its response therefore needs a body of the shape it reads.
    /// </summary>
    private sealed class RecordingHandler(string body) : HttpMessageHandler
    {
        public List<(HttpMethod Method, string Path, string? Body)> Requests { get; } = new();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // PathAndQuery keeps the query string, which is what the assertions compare. The
            // content is read inside SendAsync, while the request is still in hand. A request with
            // no content is recorded with a null body.
            Requests.Add((request.Method, request.RequestUri!.PathAndQuery, request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken)));
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }
    }

    /// <summary>
    /// The base address makes every recorded path start at the root, such as "/api/Award/GetPaged".
    /// The "{}" default suits calls that can read an empty object.
    /// </summary>
    private static (ApiClient Api, RecordingHandler Handler) Create(string body = "{}")
    {
        var handler = new RecordingHandler(body);
        return (new ApiClient(new HttpClient(handler) { BaseAddress = new Uri("http://localhost/") }), handler);
    }

    [Fact]
    public async Task GetPaged_leaves_out_zero_numbers_and_blank_filters()
    {
        // GetPaged reads data and total from the reply, so the canned body carries both.
        var (api, handler) = Create("""{"data":[],"total":0}""");

        await api.Award.GetPaged();
        await api.Award.GetPaged(Page: 0, Filter: "  ", PageSize: 0);
        await api.Award.GetPaged(Page: 2, Filter: "x");

        // With no arguments the client still sends Page=1 and PageSize=20. Page 0, a
        // whitespace-only filter and PageSize 0 each drop out, leaving no query at all. Page 2
        // with Filter "x" gives Page, then Filter, then the PageSize of 20 that was not passed.
        Assert.Equal(new[] { "/api/Award/GetPaged?Page=1&PageSize=20", "/api/Award/GetPaged", "/api/Award/GetPaged?Page=2&Filter=x&PageSize=20" },
            handler.Requests.Select(r => r.Path));
    }

    [Fact]
    public async Task Delete_is_a_post_with_an_empty_object_and_sign_in_sends_the_code()
    {
        var (api, handler) = Create("""{"token":"t"}""");

        await api.Award.Delete("abc");
        var login = await api.Authentication.DiscordSignIn("the code");
        await api.Authentication.DiscordSignIn(" ");

        // Delete is a POST with the id in the path and the body "{}", not an HTTP DELETE.
        Assert.Equal((HttpMethod.Post, "/api/Award/Delete/abc", "{}"), handler.Requests[0]);
        // The space in the code is percent-encoded as %20. The whitespace-only code in the third
        // call sends no query. The token of the sign-in reply is read from the canned
        // {"token":"t"}.
        Assert.Equal("/api/signin-discord?code=the%20code", handler.Requests[1].Path);
        Assert.Equal("/api/signin-discord", handler.Requests[2].Path);
        Assert.Equal("t", login.Token);
    }
}
