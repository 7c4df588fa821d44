/*
 * Tests the heartbeat path from game events to HTTP posts: events published on an in-memory stream
 * reach a HeartbeatService, which sends beats through a HeartbeatSource and HeartbeatClient to a
 * local HTTP server that records every request. Start builds that chain around a stub remote store
 * whose only varying answer is whether this machine holds the game lock. Play bootstraps a fixture
 * and then publishes game details and a match start, in that order and with rising sequence
 * numbers. The tests assert on how many requests the server recorded, and when, after a match
 * starts, completes, or is local or locked elsewhere.
 */
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.Heartbeat;
using QuadeTra.LiveStats.Basketball.Heartbeat.Configuration;
using QuadeTra.LiveStats.Beats.Client;
using Services.Tests;

namespace Basketball.DataTransfer.Tests;

public class HeartbeatTests
{
    /// <summary>
    /// Fixture id for the game backed by the remote store; the theory sets it against
    /// "local-training-game", which gets no heartbeat even with the lock held here.
    /// </summary>
    private const string DwhFixtureId = "a1b2c3d4e5f6g7h8i9j0";

    /// <summary>The remote data store's answer on who holds the game lock.</summary>
    private sealed class RemoteStore(bool lockedHere) : IRemoteDataStoreService
    {
        /// <summary>
        /// Every status reports an existing, locked game and varies only in whether this machine
        /// holds the lock. The other members throw NotSupportedException, because these tests need
        /// only the status query.
        /// </summary>
        public Task<RemoteGameStatus> GetGameStatus(string fixtureId) =>
            Task.FromResult(new RemoteGameStatus { FixtureId = fixtureId, GameExists = true, IsGameLocked = true, IsGameLockedByThisMachine = lockedHere });
        public Task ImportFixture(string fixtureId, bool postGameEdits) => throw new NotSupportedException();
        public Task SubmitPostGameEdits(string fixtureId, string lockKey) => throw new NotSupportedException();
        public Task TakeControl(string fixtureId) => throw new NotSupportedException();
    }

    private static (LocalHttpServer Beats, InMemoryEventStreamSubscriber Stream, HeartbeatService Service) Start(bool lockedHere)
    {
        // The server answers every request with 200 and an empty body, so each beat counts as
        // delivered.
        var beats = new LocalHttpServer((_, _) => LocalHttpServer.Text(200, ""));
        // The test later expects the path "/beats", which is BaseUri with "beats" appended.
        var client = new HeartbeatClient(new HttpClient(), new HeartbeatClientOptionsAdapter(beats.BaseUri + "beats", "key"), NullLogger<HeartbeatClient>.Instance);
        // "desk-1" is the sourceId the first test expects in the body of each beat.
        var source = new HeartbeatSource(client, new HeartbeatSourceOptionsAdapter("desk-1", TimeSpan.FromMilliseconds(50), TimeSpan.FromMinutes(1)), NullLogger<HeartbeatSource>.Instance);
        var stream = new InMemoryEventStreamSubscriber();
        // The 30-minute span given here is the one the scheduled-start test places its start time
        // just beyond.
        var service = new HeartbeatService(stream, source, TimeSpan.FromMinutes(30), new RemoteStore(lockedHere));
        return (beats, stream, service);
    }

    /// <summary>
    /// Bootstraps before publishing because the stream takes live events for a fixture only after
    /// it is set up. Sequence numbers 1 and 2 leave 3 free for the completion event the first test
    /// sends.
    /// </summary>
    private static void Play(InMemoryEventStreamSubscriber stream, string fixtureId)
    {
        stream.Bootstrap(fixtureId);
        // The start is scheduled three hours ahead, far outside the service's 30-minute span.
        // MatchId "4711" is the value beats carry as their fixtureId.
        stream.PublishEvent(new GeneralGameDetailsUpdatedEventDto { FixtureId = fixtureId, SequenceNo = 1, GameDetails = new GeneralGameInfoDto { MatchId = "4711", ScheduledOn = DateTime.UtcNow.AddHours(3) } });
        stream.PublishEvent(new MatchStartedEventDto { FixtureId = fixtureId, SequenceNo = 2, ActionId = 1 });
    }

    /// <summary>
    /// Locks the request list because the server adds to it from its own threads while the test
    /// reads it.
    /// </summary>
    private static int Count(LocalHttpServer beats) { lock (beats.Requests) return beats.Requests.Count; }

    [Fact]
    public void Started_match_sends_heartbeats_for_its_game_until_it_is_completed()
    {
        var (beats, stream, service) = Start(lockedHere: true);
        using (beats)
        {
            Play(stream, DwhFixtureId);
            // SpinUntil returns false on timeout rather than throwing, so a missing beat shows up
            // only in the assertion that at least two were sent.
            SpinWait.SpinUntil(() => Count(beats) >= 2, TimeSpan.FromSeconds(10));
            stream.PublishEvent(new MatchCompletedEventDto { FixtureId = DwhFixtureId, SequenceNo = 3, ActionId = 2, FlaggedActionsCount = 0 });
            // The count is sampled right after completion and compared after a 300 ms pause. Equal
            // counts show that beats stopped once the match completed.
            var sent = Count(beats);
            Thread.Sleep(300);

            Assert.True(sent >= 2);
            Assert.Equal(sent, Count(beats));
            var (method, path, body) = beats.Requests[0];
            var beat = JObject.Parse(Encoding.UTF8.GetString(body));
            Assert.Equal(("POST", "/beats"), (method, path));
            // The body's fixtureId is the game's MatchId "4711", not the stream fixture id.
            Assert.Equal(("4711", "Vanilla", "desk-1"), ((string)beat["fixtureId"], (string)beat["nodeType"], (string)beat["sourceId"]));
            // The service is disposed inside the using block, so it stops before the server it
            // posts to is disposed.
            service.Dispose();
        }
    }

    [Fact]
    public void Match_played_before_its_scheduled_start_sends_no_heartbeat_after_it_is_completed()
    {
        var (beats, stream, service) = Start(lockedHere: true);
        using (beats)
        {
            stream.Bootstrap(DwhFixtureId);
            // The start is scheduled 30 minutes and 300 ms ahead, just outside the service's
            // 30-minute span. The match starts and completes at once.
            stream.PublishEvent(new GeneralGameDetailsUpdatedEventDto { FixtureId = DwhFixtureId, SequenceNo = 1, GameDetails = new GeneralGameInfoDto { MatchId = "4711", ScheduledOn = DateTime.UtcNow.AddMinutes(30).AddMilliseconds(300) } });
            stream.PublishEvent(new MatchStartedEventDto { FixtureId = DwhFixtureId, SequenceNo = 2, ActionId = 1 });
            stream.PublishEvent(new MatchCompletedEventDto { FixtureId = DwhFixtureId, SequenceNo = 3, ActionId = 2, FlaggedActionsCount = 0 });
            var sent = Count(beats);
            // Sleeping 800 ms outlasts the 300 ms margin, so the scheduled start falls inside the
            // 30-minute span while the test waits. Even so, no beat may follow the completion.
            Thread.Sleep(800);

            Assert.Equal(sent, Count(beats));
            service.Dispose();
        }
    }

    /// <summary>
    /// One case is a local id with the lock held here and the other is the remote id locked by
    /// another machine. Both must produce zero requests within 300 ms.
    /// </summary>
    [Theory]
    [InlineData("local-training-game", true)]
    [InlineData(DwhFixtureId, false)]
    public void No_heartbeat_for_a_local_game_or_a_game_locked_by_another_machine(string fixtureId, bool lockedHere)
    {
        var (beats, stream, service) = Start(lockedHere);
        using (beats)
        {
            Play(stream, fixtureId);
            Thread.Sleep(300);

            Assert.Equal(0, Count(beats));
            service.Dispose();
        }
    }
}
