/*
 * Tests the remote data store client through FakeWebapi. The checks are its hash helper, the
 * exception type chosen for each error response, a missing fixture read as null, and the splitting
 * of an event append into requests chained by hash. Create signs in with a stream key first, so
 * data calls carry a token. It then wraps the webapi client with an application key and optional
 * hash enforcement, and each test builds its own server with the answer it needs.
 */
using System.Net;
using System.Text;
using QuadeTra.LiveStats.RemoteDataStore.Client;
using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
using QuadeTra.LiveStats.RemoteDataStore.Client.V1;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebapiClient.Tests;

public class RemoteDataStoreTests
{
    /// <summary>
    /// Sign-in is awaited synchronously. The client carries the application key "app-1", which
    /// every append body is expected to repeat.
    /// </summary>
    private static RemoteDataStoreClient Create(FakeWebapi server, bool isHashCheckEnforced = false)
    {
        var (client, auth, _) = server.Create();
        auth.Authenticate("abcd1234", Guid.NewGuid(), CancellationToken.None).GetAwaiter().GetResult();
        return new RemoteDataStoreClient(client, NullLogger<RemoteDataStoreClient>.Instance,
            Options.Create(new RemoteDataStoreClientOptions { ApplicationKey = "app-1", IsHashCheckEnforced = isHashCheckEnforced }));
    }

    [Fact]
    public void Hash_is_the_64_bit_fnv1_of_the_utf8_text_least_significant_byte_first()
    {
        // The expected values are given as raw bytes turned into strings with UTF-8, so the
        // comparison matches GetHash's string output exactly.
        Assert.Equal(Encoding.UTF8.GetString([0x25, 0x23, 0x22, 0x84, 0xe4, 0x9c, 0xf2, 0xcb]), HashHelper.GetHash(""));
        Assert.Equal(Encoding.UTF8.GetString([0xc2, 0xa9, 0xdd, 0xa4, 0x65, 0x87, 0x0d, 0x34]), HashHelper.GetHash("foobar"));
    }

    /// <summary>
    /// 403 is expected to give ForbiddenException and 400 ValidationException, except that
    /// errorCode 102 gives ArchivingInProgressException. A non-JSON body on 409 gives the base
    /// exception with a status message.
    /// </summary>
    [Theory]
    [InlineData(HttpStatusCode.Forbidden, "{\"message\":\"no\",\"errorCode\":1}", typeof(ForbiddenException), "no")]
    [InlineData(HttpStatusCode.BadRequest, "{\"message\":\"bad\",\"errorCode\":1}", typeof(ValidationException), "bad")]
    [InlineData(HttpStatusCode.BadRequest, "{\"message\":\"archived\",\"errorCode\":102}", typeof(ArchivingInProgressException), "archived")]
    [InlineData(HttpStatusCode.Conflict, "<html/>", typeof(RemoteDataStoreClientException), "API error: 409.")]
    public async Task Error_responses_become_typed_exceptions(HttpStatusCode status, string body, Type expected, string message)
    {
        var client = Create(new FakeWebapi(_ => FakeWebapi.Json(body, status)));

        // ThrowsAnyAsync also accepts subclasses, so the exact type is checked separately below.
        var error = await Assert.ThrowsAnyAsync<RemoteDataStoreClientException>(() => client.DeleteFixture(new FixtureRequest { FixtureId = "42" }));

        Assert.Equal((expected, message), (error.GetType(), error.Message));
    }

    [Fact]
    public async Task Missing_fixture_reads_as_null()
    {
        // A 404 on a fixture read is expected to return null instead of throwing.
        var client = Create(new FakeWebapi(_ => FakeWebapi.Json("{}", HttpStatusCode.NotFound)));

        Assert.Null(await client.GetFixture(new GetFixtureRequest { FixtureId = "42", LockKey = "l" }));
    }

    [Fact]
    public async Task Events_are_appended_in_slices_of_nine_chained_by_hash()
    {
        var server = new FakeWebapi();
        var client = Create(server, isHashCheckEnforced: true);
        // Twenty events with sequence numbers 1 to 20 and hashes "h1" to "h20", appended after a
        // previous hash of "h0".
        var events = Enumerable.Range(1, 20).Select(i => new EventDto { FixtureId = "42", SequenceNo = i, Data = "d", DataHash = "h" + i }).ToList();

        await client.AppendEvents(new AppendEventsRequest { FixtureId = "42", LockKey = "l", LastEventHash = "h0", Events = events });

        var bodies = server.Requests.Where(r => r.Request.RequestUri!.AbsolutePath.EndsWith("/events/append")).Select(r => JObject.Parse(r.Body)).ToList();
        // The 20 events are split into slices of 9, 9 and 2. Each slice quotes the hash of the
        // event just before it: "h0" for the first, "h9" after events 1–9, and "h18" after events
        // 10–18.
        Assert.Equal([9, 9, 2], bodies.Select(b => ((JArray)b["events"]!).Count));
        Assert.Equal(["h0", "h9", "h18"], bodies.Select(b => (string)b["lastEventHash"]!));
        Assert.All(bodies, b => Assert.Equal("app-1", (string)b["applicationKey"]!));
    }

    [Fact]
    public async Task Sequence_gap_is_returned_instead_of_thrown()
    {
        // A 400 with errorCode 101 carries a response object, which the client is expected to
        // return rather than throw.
        var client = Create(new FakeWebapi(_ => FakeWebapi.Json(
            "{\"message\":\"gap\",\"errorCode\":101,\"response\":{\"lastValidSequenceNo\":5,\"gapInSequence\":true}}", HttpStatusCode.BadRequest)));

        var response = await client.AppendEvents(new AppendEventsRequest { FixtureId = "42", LockKey = "l", Events = [new EventDto { SequenceNo = 7 }] });

        // The returned response carries the last valid sequence number 5 and the gap flag from
        // that body.
        Assert.Equal((5, true), (response.LastValidSequenceNo, response.GapInSequence));
    }
}
