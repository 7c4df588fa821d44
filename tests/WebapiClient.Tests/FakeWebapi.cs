/*
 * FakeWebapi serves as both the message handler and the IHttpClientFactory for the webapi client,
 * so every request the client makes ends up in SendAsync. Tests reconfigure it in two places: a
 * constructor delegate answers data requests, and the settable TokenAnswer answers token requests.
 * Both answers are built with the Json helper. Create assembles client, stream-key handler and
 * authentication service over one settings object, so each test signs in and sends through the
 * same fake server.
 */
using System.Net;
using System.Text;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Authentication.Settings;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace WebapiClient.Tests;

/// <summary>
/// Stands for the webapi: answers the token endpoint with numbered tokens (token-1, token-2, ...)
/// and every other request through the test's delegate, recording all of them. It is also the
/// System.Net.Http factory the program hands to the webapi client.
/// </summary>
internal sealed class FakeWebapi : HttpMessageHandler, IHttpClientFactory
{
    public const string TokenPath = "/api/v1/authentication/token";

    /// <summary>
    /// Answers every request whose path is not the token endpoint. When no delegate is given, it
    /// defaults to a 200 with an empty JSON object.
    /// </summary>
    private readonly Func<HttpRequestMessage, HttpResponseMessage> _answer;

    public FakeWebapi(Func<HttpRequestMessage, HttpResponseMessage> answer = null) => _answer = answer ?? (_ => Json("{}"));

    /// <summary>
    /// Tests replace this answer to fail sign-in, shorten the expiry or delay success. The argument
    /// is the number of token requests recorded so far, including the current one.
    /// </summary>
    public Func<int, HttpResponseMessage> TokenAnswer { get; set; } = n => Json($"{{\"access_token\":\"token-{n}\",\"expires_in\":3600,\"token_type\":\"Bearer\"}}");

    public List<(HttpRequestMessage Request, string Body)> Requests { get; } = new();

    /// <summary>
    /// Requests are split by their exact absolute path, token endpoint versus everything else.
    /// Query strings therefore do not affect the split.
    /// </summary>
    public IEnumerable<(HttpRequestMessage Request, string Body)> TokenRequests => Requests.Where(r => r.Request.RequestUri!.AbsolutePath == TokenPath);

    public IEnumerable<HttpRequestMessage> DataRequests => Requests.Where(r => r.Request.RequestUri!.AbsolutePath != TokenPath).Select(r => r.Request);

    /// <summary>
    /// disposeHandler is false, so disposing a client created here leaves this handler alive; every
    /// client and the test keep sharing it.
    /// </summary>
    public HttpClient CreateClient(string name) => new(this, disposeHandler: false);

    public static HttpResponseMessage Json(string json, HttpStatusCode status = HttpStatusCode.OK)
        => new(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };

    /// <summary>Wires client, stream key handler and service the way the desktop registration modules do.</summary>
    public (IWebapiClient Client, StreamKeyAuthenticationService Auth, IStreamKeyAuthenticationHandler Handler) Create()
    {
        // The retry tests expect three attempts in all with MaxRetries set to 2.
        var options = Options.Create(new WebapiClientSettings { BaseUrl = "http://localhost", ApiKey = "key-1", MaxRetries = 2 });
        var handler = AuthenticationHandlerFactory.CreateStreamKey(options, this, NullLogger.Instance);
        var client = WebapiClientFactory.Create(options, handler, this, NullLogger.Instance);
        return (client, CreateService(handler), handler);
    }

    /// <summary>
    /// The short 10 ms retry interval keeps background re-authentication quick. The league and
    /// sport values set here reappear in the token request body.
    /// </summary>
    public static StreamKeyAuthenticationService CreateService(IStreamKeyAuthenticationHandler handler)
        => new(Options.Create(new StreamKeyAuthenticationSettings { Enabled = true, SportId = 1, League = "nba", RetryInterval = TimeSpan.FromMilliseconds(10) }),
            NullLogger<StreamKeyAuthenticationService>.Instance, handler);

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // The body is read before taking the lock because C# does not allow await inside a lock
        // block.
        var body = request.Content is null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
        // The lock serializes concurrent sends. That keeps the list consistent and makes the token
        // count include exactly this request.
        lock (Requests)
        {
            Requests.Add((request, body));
            // The request is added before counting, so the first token request is answered with n
            // = 1, the second with 2, and so on.
            return request.RequestUri!.AbsolutePath == TokenPath ? TokenAnswer(TokenRequests.Count()) : _answer(request);
        }
    }
}
