/*
 * Checks the prematch service against a local HTTP server that answers the token request with a
 * bearer token and every other path with one chosen status and body. Each test builds its own
 * server and a service wired through the real web API client and stream-key login, so the login
 * and the prematch call both go to that server. The tests cover finding the fixture id, mapping
 * the period setup and turning a failed call into an error.
 */
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Api.Exceptions;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.Basketball.Prematch;
using QuadeTra.LiveStats.Basketball.Prematch.Settings;
using QuadeTra.LiveStats.Prematch.Client.V1;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Services.Tests;
using Xunit;

namespace Basketball.Services.Tests;

public class PrematchTests
{
    private static PrematchService Service(LocalHttpServer server)
    {
        var factory = new PlainHttpClientFactory();
        var options = Options.Create(new WebapiClientSettings { BaseUrl = server.BaseUri.ToString(), ApiKey = "api-key", MaxRetries = 0 });
        var login = AuthenticationHandlerFactory.CreateStreamKey(options, factory, NullLogger.Instance);
        // This stream key is the same one that Context carries and that the first test finds in
        // the request body.
        login.Request = new StreamKeyAuthenticationRequest(1, "fiba", "STREAM-1", false, 3);
        var webapi = WebapiClientFactory.Create(options, login, factory, NullLogger.Instance);
        return new PrematchService(new PrematchClient(webapi), NullLogger<PrematchService>.Instance,
            Options.Create(new PrematchSettings { SportId = 1, League = "fiba", ApplicationId = 3 }));
    }

    /// <summary>Answers the token request, then every other request with the given answer.</summary>
    private static LocalHttpServer Server(int status, string body) => new((request, _) =>
        request.Url!.AbsolutePath == "/api/v1/authentication/token"
            ? LocalHttpServer.Text(200, "{\"access_token\":\"t-1\",\"expires_in\":3600,\"token_type\":\"Bearer\"}")
            : LocalHttpServer.Text(status, body));

    /// <summary>
    /// An expression-bodied property, so each read builds a new context with a fresh correlation
    /// id.
    /// </summary>
    private static PrematchContext Context => new() { StreamKey = "STREAM-1", CorrelationId = Guid.NewGuid() };

    [Fact]
    public async Task FixtureIdIsFoundFromTheStreamKey()
    {
        using var server = Server(200, "{\"id\":\"F-77\"}");

        var fixtureId = await Service(server).GetFixtureIdAsync(Context, CancellationToken.None);

        Assert.Equal("F-77", fixtureId);
        // Single with a predicate requires exactly one call to the prematch path, and that call's
        // body must carry the stream key.
        var request = Assert.Single(server.Requests, r => r.Path == "/api/v1/prematch");
        Assert.Contains("STREAM-1", Encoding.UTF8.GetString(request.Body));
    }

    [Fact]
    public async Task TheBreakBetweenPeriodsIsStoredFromTheFixturesBreakLength()
    {
        // The period lengths arrive as time strings. The assert expects whole minutes, so
        // "00:05:00" becomes an extra time of 5 and "00:02:00" a break of 2.
        using var server = Server(200, "{\"id\":\"F-77\",\"officials\":[],\"scheduledMatches\":[],\"teamsCompetitionStatistics\":[]," +
            "\"periodsSetup\":{\"extraTimeLength\":\"00:05:00\",\"breakPeriodLength\":\"00:02:00\"}}");

        var data = await Service(server).GetDataAsync("STREAM-1", "c-1", CancellationToken.None);

        Assert.Equal((5, 2), (data.Setup!.Setup.Periods!.ExtraTimeLength, data.Setup.Setup.Periods.BreakPeriod));
    }

    [Fact]
    public async Task AFailingServiceGivesAPrematchErrorNamingTheStreamKey()
    {
        using var server = Server(500, "{}");

        // A 500 on the prematch path must come back as a PrematchException that names the stream
        // key.
        var error = await Assert.ThrowsAsync<PrematchException>(() => Service(server).GetFixtureIdAsync(Context, CancellationToken.None));

        Assert.Contains("STREAM-1", error.Message);
        // Contains rather than Single, so the test doesn't depend on how many times the call is
        // made.
        Assert.Contains(server.Requests, r => r.Path == "/api/v1/prematch");
    }
}
