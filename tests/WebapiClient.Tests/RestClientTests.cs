/*
 * Checks that each REST client built on IWebapiClient sends the expected HTTP method, path and
 * query, and always includes the API key. It adds a bearer token only when its endpoint needs
 * sign-in. Each theory row holds a label, the call, the method, the exact path and query, and
 * whether an Authorization header must appear. Every row signs in first, so the authorization
 * difference comes from the endpoint alone. A further test checks that live access refuses a
 * non-numeric fixture id before anything is sent.
 */
using QuadeTra.LiveStats.ApplicationData.Client.V1;
using QuadeTra.LiveStats.ErrorReports.Client.V1;
using QuadeTra.LiveStats.LiveAccess.Client.Exceptions;
using QuadeTra.LiveStats.LiveAccess.Client.V1;
using QuadeTra.LiveStats.LiveAccess.Contracts.V1;
using QuadeTra.LiveStats.Prematch.Client.V1;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using QuadeTra.LiveStats.ReleaseNotes.Client.V1;
using QuadeTra.LiveStats.Reports.Client.V1;
using QuadeTra.LiveStats.Reports.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace WebapiClient.Tests;

public class RestClientTests
{
    /// <summary>
    /// The columns are label, call under test, expected method, expected path and query, and
    /// whether the request must carry Authorization.
    /// </summary>
    public static TheoryData<string, Func<IWebapiClient, Task>, string, string, bool> Calls => new()
    {
        { "reports", c => new ReportsUploadClient(c).GetUploadUrl(3, 1, "nba", "42", "u-1", new ReportsUploadUrlRequest()), "POST", "/api/v1/applications/3/sports/1/leagues/nba/fixtures/42/reports/uploadsession/u-1/url", true },
        { "live access", c => new LiveAccessClient(NullLogger<LiveAccessClient>.Instance, c).GetLiveAccess<object>(new LiveAccessRequest(LiveAccessFeedType.Events, "+0042", "s-1", "1", "2", LiveAccessStreamType.Pulsar)),
            "GET", "/api/v1/sources/s-1/sports/1/fixtures/42/feeds/events/token?sportApiVersion=2&streamType=pulsar", true },
        { "application data", c => new ApplicationDataClient(c).GetConfigurationAsync(3, 1, "nba", "1.0"), "GET", "/api/v1/applications/3/sports/1/leagues/nba/configuration/1.0", false },
        { "prematch", c => new PrematchClient(c).GetFixturesPrematch<FixtureDto>(42, 1, "nba", 3), "GET", "/api/v1/prematch/applications/3/sports/1/leagues/nba/fixtures/42", true },
        { "error reports", c => new ErrorReportsClient(c).CreateUpload(1, "nba", "42"), "POST", "/api/v1/sports/1/leagues/nba/fixtures/42/errorreports/uploadsession", true },
        { "release notes list", c => new ReleaseNotesClient(c).GetReleaseNotesAsync(3, 1, "nba", "2.0", 5, true), "GET", "/api/v1/applications/3/sports/1/leagues/nba/release/notes?toVersion=2.0&count=5&includeDraft=true", false },
        { "release notes delete", c => new ReleaseNotesClient(c).DeleteReleaseNotesAsync(3, 1, "nba", "2.0"), "DELETE", "/api/v1/applications/3/sports/1/leagues/nba/release/notes/2.0", true },
    };

    [Theory]
    [MemberData(nameof(Calls))]
    public async Task Client_calls_its_endpoint_with_the_right_credentials(string name, Func<IWebapiClient, Task> call, string method, string pathAndQuery, bool signedIn)
    {
        // The release-notes list gets a JSON array so that its call can deserialize a list. Every
        // other request gets an empty object.
        var server = new FakeWebapi(r => FakeWebapi.Json(r.RequestUri!.AbsolutePath.EndsWith("/notes") ? "[]" : "{}"));
        var (client, auth, _) = server.Create();
        await auth.Authenticate("abcd1234", Guid.NewGuid(), CancellationToken.None);

        await call(client);

        // Exactly one data request per call is expected, so the client neither retries nor makes
        // extra calls here.
        var request = Assert.Single(server.DataRequests);
        Assert.Equal((method, pathAndQuery), (request.Method.Method, request.RequestUri!.PathAndQuery));
        // Rows marked false must send no Authorization header, even though the service is signed
        // in.
        Assert.Equal(signedIn, request.Headers.Authorization is not null);
        // The row label is passed as the failure message, so a missing API key shows which client
        // failed.
        Assert.True(request.Headers.Contains("x-api-key"), name);
    }

    [Fact]
    public async Task Live_access_rejects_a_non_numeric_fixture_before_sending()
    {
        var server = new FakeWebapi();
        var (client, _, _) = server.Create();

        // "42a" is not numeric, so the call is expected to throw LiveAccessException. This test
        // never signs in.
        await Assert.ThrowsAsync<LiveAccessException>(() => new LiveAccessClient(NullLogger<LiveAccessClient>.Instance, client)
            .GetLiveAccess<object>(new LiveAccessRequest(LiveAccessFeedType.Events, "42a", "s-1", "1", "2", LiveAccessStreamType.Pulsar)));
        // Requests also records token calls, so an empty list means nothing at all was sent.
        Assert.Empty(server.Requests);
    }
}
