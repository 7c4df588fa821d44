/*
 * Tests how the webapi client attaches the API key and bearer tokens and when it fetches a token
 * again. It also covers how failed responses are mapped and retried. Each test checks its results
 * against the requests FakeWebapi recorded. Data builds the command most tests send, to one
 * endpoint that requires the API key and, by default, authentication. Sign-in goes through the
 * stream-key authentication service, and in the last test through a composite service that lets a
 * user token override it.
 */
using System.Diagnostics;
using System.Net;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Authentication.Exceptions;
using QuadeTra.LiveStats.Authentication.Extensions;
using QuadeTra.LiveStats.License.Client.V1;
using QuadeTra.LiveStats.License.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Exceptions;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Xunit;

namespace WebapiClient.Tests;

public class WebapiClientTests
{
    /// <summary>
    /// Passing authenticated: false keeps sign-in out of the tests that only look at error
    /// handling.
    /// </summary>
    private static Command Data(IWebapiClient client, bool authenticated = true)
        => client.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(authenticated).Build("api/v1/data");

    [Fact]
    public async Task Stream_key_token_is_fetched_once_and_sent_with_the_api_key()
    {
        var server = new FakeWebapi();
        var (client, auth, _) = server.Create();

        await auth.Authenticate("abcd1234", Guid.NewGuid(), CancellationToken.None);
        // Only the first call passes a Correlation-ID header, and only the first request is
        // checked for it.
        await client.RichHttpClient.Get<Dictionary<string, object>>(Data(client), new Dictionary<string, string> { ["Correlation-ID"] = "c-1" });
        await client.RichHttpClient.Get<Dictionary<string, object>>(Data(client));

        // Two data calls but a single token request, so the first token is reused.
        var (tokenRequest, tokenBody) = Assert.Single(server.TokenRequests);
        Assert.Equal(HttpMethod.Post, tokenRequest.Method);
        Assert.Equal("key-1", tokenRequest.Headers.GetValues("x-api-key").Single());
        // The token body carries the stream key given to Authenticate and the league from the
        // service settings.
        Assert.Contains("\"streamKey\":\"abcd1234\"", tokenBody);
        Assert.Contains("\"league\":\"nba\"", tokenBody);
        Assert.All(server.DataRequests, r =>
        {
            Assert.Equal("Bearer token-1", r.Headers.Authorization!.ToString());
            Assert.Equal("key-1", r.Headers.GetValues("x-api-key").Single());
        });
        Assert.Equal("c-1", server.DataRequests.First().Headers.GetValues("Correlation-ID").Single());
    }

    [Fact]
    public async Task Expired_token_is_fetched_again_before_the_next_call()
    {
        var server = new FakeWebapi();
        // Tokens now expire after one second. After the 1.1 s wait, the client is expected to
        // fetch token-2 before the second call.
        server.TokenAnswer = n => FakeWebapi.Json($"{{\"access_token\":\"token-{n}\",\"expires_in\":1,\"token_type\":\"Bearer\"}}");
        var (client, auth, _) = server.Create();

        await auth.Authenticate("abcd1234", Guid.NewGuid(), CancellationToken.None);
        await client.RichHttpClient.Get<Dictionary<string, object>>(Data(client));
        await Task.Delay(TimeSpan.FromSeconds(1.1));
        await client.RichHttpClient.Get<Dictionary<string, object>>(Data(client));

        Assert.Equal(["Bearer token-1", "Bearer token-2"], server.DataRequests.Select(r => r.Headers.Authorization!.ToString()));
    }

    [Theory]
    [InlineData(HttpStatusCode.NotFound, "missing", typeof(WebapiResponseException), 1)]
    [InlineData(HttpStatusCode.ServiceUnavailable, "busy", typeof(WebapiResponseException), 3)]
    [InlineData(HttpStatusCode.OK, "{not json", typeof(WebapiObjectException), 3)]
    public async Task Errors_are_mapped_and_retried_by_kind(HttpStatusCode status, string body, Type expected, int attempts)
    {
        var server = new FakeWebapi(_ => FakeWebapi.Json(body, status));
        var (client, _, _) = server.Create();

        var error = await Assert.ThrowsAnyAsync<Exception>(() => client.RichHttpClient.Get<Dictionary<string, object>>(Data(client, authenticated: false)));

        Assert.IsType(expected, error);
        Assert.Equal(attempts, server.DataRequests.Count());
        if (error is WebapiResponseException response)
        {
            // A response exception keeps the status code and the raw body.
            Assert.Equal((status, body), (response.StatusCode, response.Content));
        }
    }

    [Fact]
    public async Task Retries_wait_the_retry_interval_times_the_attempt_number()
    {
        var server = new FakeWebapi(_ => FakeWebapi.Json("busy", HttpStatusCode.ServiceUnavailable));
        var (client, _, _) = server.Create();
        // Timing starts just before the call. The two waits add up to 1.5 s, and checking against
        // 1.4 s leaves room for timer imprecision.
        var clock = Stopwatch.StartNew();

        await Assert.ThrowsAsync<WebapiResponseException>(() => client.RichHttpClient.Get<Dictionary<string, object>>(Data(client, authenticated: false)));

        // The default interval is 500 ms, so the two retries wait 0.5 s and 1 s.
        Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(1.4), clock.Elapsed.ToString());
    }

    [Fact]
    public async Task Failed_sign_in_stops_authenticated_calls_before_they_are_sent()
    {
        // The token endpoint answers 500, so the stream-key sign-in cannot succeed.
        var server = new FakeWebapi { TokenAnswer = _ => FakeWebapi.Json("{}", HttpStatusCode.InternalServerError) };
        var (client, auth, _) = server.Create();

        await Assert.ThrowsAsync<StreamKeyAuthenticationException>(() => auth.Authenticate("abcd1234", Guid.NewGuid(), CancellationToken.None));
        // After the failed sign-in, an authenticated call is expected to be refused with
        // WebapiAuthorizationException.
        await Assert.ThrowsAsync<WebapiAuthorizationException>(() => client.RichHttpClient.Get<Dictionary<string, object>>(Data(client)));

        Assert.Empty(server.DataRequests);
    }

    [Fact]
    public async Task Optional_authentication_adds_the_token_only_once_signed_in()
    {
        // The licence endpoint, like any licence server stand-in, refuses.
        var server = new FakeWebapi(_ => FakeWebapi.Json("{}", HttpStatusCode.Forbidden));
        var (client, auth, _) = server.Create();
        var licenseClient = new LicenseClient(client);
        var request = new LicenseRequest { LicenseKey = "k", SportId = 1, League = "nba", ApplicationId = 3 };

        await Assert.ThrowsAnyAsync<Exception>(() => licenseClient.GetLicenseDataAsync(request));
        await auth.Authenticate("abcd1234", Guid.NewGuid(), CancellationToken.None);
        await Assert.ThrowsAnyAsync<Exception>(() => licenseClient.GetLicenseDataAsync(request));

        // Before sign-in, the license call goes out without Authorization. After sign-in it
        // carries token-1, so this endpoint authenticates only when a token exists.
        Assert.Equal([null, "Bearer token-1"], server.DataRequests.Select(r => r.Headers.Authorization?.ToString()));
    }

    [Fact]
    public async Task Failed_reauthentication_keeps_retrying_in_the_background()
    {
        var server = new FakeWebapi();
        var tokens = server.TokenAnswer;
        // The original answer is kept in tokens so it can be reused. Token requests 1 and 2 get
        // 502 and the third gets token-3.
        server.TokenAnswer = n => n < 3 ? FakeWebapi.Json("{}", HttpStatusCode.BadGateway) : tokens(n);
        var (_, auth, _) = server.Create();

        // ReAuthenticate returns before it succeeds. The loop then polls up to 200 times at 10 ms,
        // about two seconds, for the background retries to finish.
        await auth.ReAuthenticate("abcd1234", Guid.NewGuid(), CancellationToken.None);
        for (var i = 0; i < 200 && !auth.IsAuthenticated(); i++)
        {
            await Task.Delay(10);
        }

        Assert.True(auth.IsAuthenticated());
        // Two failures and then a success make three token requests in all.
        Assert.Equal(3, server.TokenRequests.Count());
        auth.Dispose();
    }

    [Fact]
    public async Task User_token_takes_precedence_over_the_stream_key_until_logout()
    {
        var server = new FakeWebapi();
        var (_, _, streamKeyHandler) = server.Create();
        var userHandler = AuthenticationHandlerFactory.CreateExternalCredentials(NullLogger<IExternalCredentialsAuthenticationHandler>.Instance);
        // The client sends through the composite, which combines the stream-key handler with a
        // handler for externally supplied user tokens.
        var composite = AuthenticationHandlerFactory.CreateCompositeHandler(streamKeyHandler, userHandler);
        var options = Microsoft.Extensions.Options.Options.Create(new QuadeTra.LiveStats.Webapi.Client.Settings.WebapiClientSettings { BaseUrl = "http://localhost/" });
        var client = WebapiClientFactory.Create(options, composite, server, NullLogger.Instance);
        var session = new UserAuthenticationSession();
        var service = new CompositeAuthenticationService(composite, FakeWebapi.CreateService(streamKeyHandler), session);
        var logins = new List<bool>();
        service.UserLoginStatusChanged += (_, e) => logins.Add(e.IsLoggedIn);
        // A JWT with subject "user-7" and the write permission claim, valid for one hour.
        var userToken = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Expires = DateTime.UtcNow.AddHours(1),
            Claims = new Dictionary<string, object> { ["sub"] = "user-7", ["permissions"] = Permissions.WriteToRDS },
        });

        await service.Authenticate("abcd1234", Guid.NewGuid(), CancellationToken.None);
        await client.RichHttpClient.Get<Dictionary<string, object>>(Data(client));
        // From this point the user token is expected to replace the stream-key token on requests,
        // and the session reports its subject.
        service.SetAccessToken(userToken);
        await client.RichHttpClient.Get<Dictionary<string, object>>(Data(client));
        Assert.Equal("user-7", session.GetUserId());
        Assert.True(service.Allows(Permissions.WriteToRDS));
        // After Revoke, the next call is expected to carry token-2: a newly fetched stream-key
        // token rather than token-1.
        service.Revoke();
        await client.RichHttpClient.Get<Dictionary<string, object>>(Data(client));

        Assert.Equal(["Bearer token-1", "Bearer " + userToken, "Bearer token-2"], server.DataRequests.Select(r => r.Headers.Authorization!.ToString()));
        // The login event is expected twice: true when the user token is set and false on Revoke.
        // Stream-key sign-in raises none.
        Assert.Equal([true, false], logins);
        Assert.Null(session.GetUserId());
    }
}
