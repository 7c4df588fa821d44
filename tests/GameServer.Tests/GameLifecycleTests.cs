/*
 * Tests game deletion, the deletability check, and takeover of a game locked by another machine.
 * Each flow is followed from the manager or service call down to the local SQLite tables, the
 * in-memory event store and the calls made on the remote store. Each test gets its own temp folder
 * and database, built in the constructor and removed in Dispose. The remote store is a
 * DispatchProxy that records every call and answers only the methods these flows read. Fixtures
 * wraps it in the fixture service, which serves as the delete service's remote tracker and as the
 * takeover service's fixture source.
 */
using System.Reflection;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.GameLifecycle.Models;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.GameLifecycle.ErrorCodes;
using QuadeTra.LiveStats.GameLifecycle.Remote;
using QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;
using QuadeTra.LiveStats.GameLifecycle.Remote.Settings;
using QuadeTra.LiveStats.GameLifecycle.Services;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.SQLite;
using QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.LiveScoreboard;
using QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;
using QuadeTra.LiveStats.LocalStorage.SQLite.Officials;
using QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.Signatures;
using QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace GameServer.Tests;

// Games deleted and taken over through the lifecycle services (106, 169), on the SQLite repositories
// (136) in a temp folder and the remote data store service (086) over a client double.
public sealed class GameLifecycleTests : IDisposable
{
    /// <summary>
    /// A fresh folder per test instance keeps each test's database apart from the others.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    private readonly SQLiteRepository db;

    public GameLifecycleTests() => db = new SQLiteRepository(Options.Create(new SQLiteConfig(Path.Combine(folder, "local.db"), null)));

    public void Dispose()
    {
        // The database is disposed first so its file is released before the folder is deleted
        // recursively.
        db.Dispose();
        Directory.Delete(folder, true);
    }

    // The remote data store: answers GetFixture with Fixture (none when null), GetEventsBatch with
    // Events, and records every call.
    public class RemoteStore : RemoteStorageTests.Recorder
    {
        public FixtureDto Fixture;
        public List<EventDto> Events = [];
        public bool Down;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // The base call comes first so the call is recorded even when its answer is replaced
            // below. Methods not named here get the base's answer.
            var result = base.Invoke(method, args);
            return method.Name switch
            {
                "GetFixture" when Down => Task.FromException<GetFixtureResponse>(new HttpRequestException("down")),
                "GetFixture" => Task.FromResult(new GetFixtureResponse { Fixture = Fixture }),
                "GetEventsBatch" => Task.FromResult(new GetEventsResponse { Events = Events }),
                "GetFixtureFiles" => Task.FromResult(new GetFixtureFilesResponse { Files = [] }),
                _ => result
            };
        }

        public static IResilientRemoteDataStoreClient Create(out RemoteStore store)
        {
            // The proxy returned is the RemoteStore itself. The cast through object hands back
            // that same object, so a test can set Fixture, Events and Down on the client it passes
            // on.
            var proxy = Create<IResilientRemoteDataStoreClient, RemoteStore>();
            store = (RemoteStore)(object)proxy;
            return proxy;
        }
    }

    private sealed class Prematch : IPrematchProvider
    {
        /// <summary>
        /// Every context maps to F1, so a takeover by stream key key-1 acts on fixture F1.
        /// </summary>
        public Task<string> GetFixtureIdAsync(PrematchContext context, CancellationToken cancellationToken) => Task.FromResult("F1");
    }

    // A game manager whose game is open until it is closed.
    private sealed class Manager(IGameLifecycleDeleteService deleteService, ILocalGameRepository games)
        : GameLifecycleGeneralManager(NullLogger<GameLifecycleGeneralManager>.Instance,
            Microsoft.Extensions.Options.Options.Create(new GameLifecycleManagerSettings { IsGameDeleteRestricted = false, IsStatisticianIdentityPersisted = false }),
            deleteService, null, RemoteStorageTests.Recorder.Create<IAuthenticationService>(out _), games, new Prematch())
    {
        public int Closed;
        // The game is open while Closed is zero, and CloseGameAsync increments it, so a test can
        // count how often the game was closed.
        protected override Task<bool> IsGameOpenedAsync(GameLifecycleContext context, CancellationToken cancellationToken) => Task.FromResult(Closed == 0);
        // Closed++ yields the old count as a Task<int>, which serves as the plain Task this
        // override returns; the count still goes up by one.
        public override Task CloseGameAsync(GameLifecycleContext context, CancellationToken cancellationToken) => Task.FromResult(Closed++);
    }

    private SQLiteLocalGameRepository Games() => new(NullLogger<SQLiteLocalGameRepository>.Instance, db);

    /// <summary>
    /// The stream key is derived from the fixture id, so F1 gets key-F1.
    /// </summary>
    private static LocalGame Game(string fixtureId, GameKind kind, GameState state) =>
        new() { FixtureId = fixtureId, LastUpdatedAtUtc = DateTime.UtcNow, StreamKey = "key-" + fixtureId, GameKind = kind, GameState = state };

    /// <summary>
    /// restricted and remoteCheck set the two switches under test, and every repository works on
    /// the test's one database.
    /// </summary>
    private GameLifecycleDeleteService DeleteService(bool restricted, bool remoteCheck, IEventStore events, IGameLifecycleRemoteDataStoreTracker tracker) =>
        new(NullLogger<GameLifecycleDeleteService>.Instance,
            Options.Create(new GameDeleteSettings
            {
                IsRestricted = restricted, IsRemoteDataStoreCheckRequired = remoteCheck,
                // Off, as the tables of these two stores are by default: a call on them would throw.
                IsReportStorePublishStatusRepositoryEnabled = false, IsRefereeSignOffRepositoryEnabled = false
            }),
            tracker, events, Games(), new SQLiteInVenueFeedSettingsRepository(NullLogger<SQLiteInVenueFeedSettingsRepository>.Instance, db),
            new SQLiteRemoteStorePublishStatusRepository(db), new SQLiteLiveStreamPublishStatusRepository(db),
            new SQLiteRemotePublisherPublishStatusRepository(db), new SQLiteDataPlatformSubscriberStatusRepository(db),
            new SQLiteStreamingSettingsRepository(db), new SQLiteReportsSettingsRepository(NullLogger<SQLiteReportsSettingsRepository>.Instance, db),
            new SQLiteSignatureRepository(db), new SQLiteRefereeSignOffRepository(db), new SQLiteReportStorePublishStatusRepository(db),
            new SQLiteReportSettingsRepository(db), new SQLiteLiveScoreboardSettingsRepository(db));

    private RemoteDataStoreFixtureService Fixtures(IResilientRemoteDataStoreClient client, IEventStore events) =>
        new(NullLogger<RemoteDataStoreFixtureService>.Instance, RemoteStorageTests.Recorder.Create<IMachineIdProvider>(out _), client,
            Games(), events, new EventDataMapper());

    private GameLifecycleRemoteManager TakeoverManager(bool enabled, IRemoteFixtureService fixtures) =>
        new(NullLogger<GameLifecycleRemoteManager>.Instance, Options.Create(new GameLifecycleRemoteManagerSettings { IsGameTakeoverEnabled = enabled }),
            RemoteStorageTests.Recorder.Create<IAuthenticationService>(out _), new Prematch(),
            new GameTakeoverService(NullLogger<GameTakeoverService>.Instance, fixtures,
                new SQLiteRemotePublisherPublishStatusRepository(db), new SQLiteDataPlatformSubscriberStatusRepository(db)));

    [Fact]
    public async Task An_open_game_is_closed_then_deleted_from_the_event_store_and_the_local_tables()
    {
        // F1 has events, a local game and a publish status, while F2 has only a local game. This
        // shows that deletion removes all of F1 and leaves F2 alone.
        var events = new InMemoryEventStore();
        events.Store("F1", [new CommentsUpdatedEventDto { FixtureId = "F1", Comments = ["a"] }]);
        var games = Games();
        games.Store(Game("F1", GameKind.Remote, GameState.InProgress));
        games.Store(Game("F2", GameKind.Manual, GameState.InProgress));
        var publishStatus = new SQLiteRemotePublisherPublishStatusRepository(db);
        publishStatus.Store(new RemotePublisherPublishStatus { FixtureId = "F1", LastPublishedEventSequenceNo = 1 });
        // Neither the restriction nor the remote check is on, so nothing stops the delete of this
        // started remote game.
        var manager = new Manager(DeleteService(false, false, events, new DisabledRemoteDataStoreTracker()), games);
        string deleted = null;
        manager.GameDeleted += (_, e) => deleted = e.FixtureId;

        // The game is open, so the manager is expected to close it, delete it, and raise
        // GameDeleted with its fixture id.
        await manager.DeleteGameAsync(new() { FixtureId = "F1", CorrelationId = Guid.NewGuid() }, default);

        Assert.Equal((1, "F1"), (manager.Closed, deleted));
        Assert.Empty(events.Load("F1"));
        Assert.Equal("F2", Assert.Single(games.GetAll()).FixtureId);
        Assert.Null(publishStatus.Get("F1"));
    }

    /// <summary>
    /// Only a restricted delete with the remote check on, for a started remote game known locally,
    /// consults the remote store. A finalized fixture is then deletable, an open or missing one is
    /// not finalized, and a failing store leaves it not verified. Each of the other rows turns one
    /// of those conditions off and is deletable.
    /// </summary>
    [Theory]
    [InlineData(false, true, GameKind.Remote, GameState.InProgress, "open", null)]
    [InlineData(true, true, null, GameState.InProgress, "open", null)]
    [InlineData(true, true, GameKind.Manual, GameState.InProgress, "open", null)]
    [InlineData(true, true, GameKind.Remote, GameState.NotStarted, "open", null)]
    [InlineData(true, false, GameKind.Remote, GameState.InProgress, "open", null)]
    [InlineData(true, true, GameKind.Remote, GameState.InProgress, "finalized", null)]
    [InlineData(true, true, GameKind.Remote, GameState.InProgress, "open", GameDeleteErrorCode.RemoteDataStoreGameIsNotFinalized)]
    [InlineData(true, true, GameKind.Remote, GameState.InProgress, "missing", GameDeleteErrorCode.RemoteDataStoreGameIsNotFinalized)]
    [InlineData(true, true, GameKind.Remote, GameState.InProgress, "down", GameDeleteErrorCode.RemoteDataStoreGameIsNotVerified)]
    public async Task A_restricted_started_remote_game_is_deletable_only_when_finalized_remotely
        (bool restricted, bool remoteCheck, GameKind? kind, GameState state, string remote, GameDeleteErrorCode? error)
    {
        // A null kind leaves F1 unknown locally.
        if (kind is { } gameKind)
            Games().Store(Game("F1", gameKind, state));
        var client = RemoteStore.Create(out var store);
        // missing serves no fixture at all, finalized serves a finalized one, and open an
        // unfinalized one.
        store.Fixture = remote == "missing" ? null : new FixtureDto { FixtureId = "F1", IsGameFinalized = remote == "finalized" };
        store.Down = remote == "down";
        var events = new InMemoryEventStore();

        var result = await DeleteService(restricted, remoteCheck, events, Fixtures(client, events))
            .CheckIsGameDeletableAsync(new() { FixtureId = "F1", CorrelationId = Guid.NewGuid() }, default);

        // Deletable is expected exactly when no error code is given.
        Assert.Equal((error == null, error), (result.Deletable, result.ErrorCode));
    }

    [Fact]
    public async Task A_game_locked_by_another_machine_is_offered_then_taken_over_with_its_remote_events()
    {
        var client = RemoteStore.Create(out var store);
        // The fixture is locked, and IsFixtureLockedByGivenKey stays false, so the lock belongs to
        // another machine.
        store.Fixture = new FixtureDto { FixtureId = "F1", IsFixtureLocked = true, EventCount = 2, LastUpdatedTimeUtc = DateTime.UtcNow };
        // The two comment events go through EventDataMapper's append mapping, so GetEventsBatch
        // serves them as remote events.
        store.Events = new EventDataMapper().GetAppendEventRequest("F1",
            [new CommentsUpdatedEventDto { FixtureId = "F1", SequenceNo = 1, Comments = ["a"] }, new CommentsUpdatedEventDto { FixtureId = "F1", SequenceNo = 2, Comments = ["b"] }], "other").Events;
        var publishStatus = new SQLiteRemotePublisherPublishStatusRepository(db);
        // A stale publish status for F1 is expected to be cleared by the takeover.
        publishStatus.Store(new RemotePublisherPublishStatus { FixtureId = "F1", LastPublishedEventSequenceNo = 9 });
        var events = new InMemoryEventStore();
        var fixtures = Fixtures(client, events);
        var status = new GameLifecycleStatusService(NullLogger<GameLifecycleDeleteService>.Instance,
            Options.Create(new GameStatusSettings { IsGameTakeoverEnabled = true }), fixtures, Games());
        var manager = TakeoverManager(true, fixtures);
        string takenOver = null;
        manager.GameTakenOver += (_, e) => takenOver = e.FixtureId;

        var offer = await status.CheckGameOpenStatusAsync(new() { FixtureId = "F1", CorrelationId = Guid.NewGuid() }, default);
        // The status check runs first and offers the takeover. The takeover then resolves key-1 to
        // F1 through Prematch.
        await manager.TakeOverGameAsync(new() { StreamKey = "key-1", CorrelationId = Guid.NewGuid() }, default);

        Assert.True(offer.IsGameTakeoverAvailable);
        // The lock is expected to be taken with Force, overriding the other machine's lock.
        Assert.True(((LockRequest)store.Calls.Single(c => c.Method == "Lock").Request).Force);
        var game = Games().Get("F1");
        Assert.Equal((GameKind.Remote, "key-1", true), (game.GameKind, game.StreamKey, game.IsGameTakeover));
        // Both remote events are expected in the local event store, in sequence order.
        Assert.Equal(["a", "b"], events.Load("F1").SelectMany(e => ((CommentsUpdatedEventDto)e).Comments));
        Assert.Null(publishStatus.Get("F1"));
        Assert.Equal("F1", takenOver);
    }

    /// <summary>
    /// Each row breaks one condition: takeover disabled, fixture missing, fixture finalized,
    /// fixture not locked, or fixture locked under this machine's own key, which is also treated as
    /// not locked.
    /// </summary>
    [Theory]
    [InlineData(false, true, false, true, false, typeof(GameTakeOverNotAvailableException))]
    [InlineData(true, false, false, true, false, typeof(GameDoesNotExistException))]
    [InlineData(true, true, true, true, false, typeof(GameIsFinalizedException))]
    [InlineData(true, true, false, false, false, typeof(GameIsNotLockedException))]
    [InlineData(true, true, false, true, true, typeof(GameIsNotLockedException))]
    public async Task A_game_is_not_taken_over_unless_enabled_and_open_remotely_under_another_machines_lock
        (bool enabled, bool exists, bool finalized, bool locked, bool lockedHere, Type expected)
    {
        var client = RemoteStore.Create(out var store);
        store.Fixture = exists
            ? new FixtureDto { FixtureId = "F1", IsGameFinalized = finalized, IsFixtureLocked = locked, IsFixtureLockedByGivenKey = lockedHere }
            : null;
        var manager = TakeoverManager(enabled, Fixtures(client, new InMemoryEventStore()));
        var takenOver = false;
        manager.GameTakenOver += (_, _) => takenOver = true;

        await Assert.ThrowsAsync(expected, () => manager.TakeOverGameAsync(new() { StreamKey = "key-1", CorrelationId = Guid.NewGuid() }, default));

        // Every refusal is expected before any lock is taken, with no event raised and no local
        // game stored.
        Assert.DoesNotContain(store.Calls, c => c.Method == "Lock");
        Assert.False(takenOver || Games().Get("F1") != null);
    }

    // The remote data store refusing every append.
    public class RefusingStore : RemoteStore
    {
        protected override object Invoke(MethodInfo method, object[] args)
        {
            var result = base.Invoke(method, args);
            // Every other call, GetFixture included, keeps RemoteStore's answer and is still
            // recorded.
            return method.Name == "AppendEvents" ? Task.FromException<AppendEventsResponse>(new HttpRequestException("refused")) : result;
        }
    }

    [Fact]
    public async Task A_post_game_edit_whose_append_fails_still_unlocks_the_remote_fixture()
    {
        // DispatchProxy.Create is called directly because RemoteStore.Create builds a RemoteStore,
        // not this subclass.
        var client = DispatchProxy.Create<IResilientRemoteDataStoreClient, RefusingStore>();
        var store = (RefusingStore)(object)client;
        // The remote fixture reports one event while the local store holds two.
        store.Fixture = new FixtureDto { FixtureId = "F1", EventCount = 1, LastUpdatedTimeUtc = DateTime.UtcNow };
        Games().Store(Game("F1", GameKind.Remote, GameState.InProgress));
        var events = new InMemoryEventStore();
        events.Store("F1", [new CommentsUpdatedEventDto { FixtureId = "F1", SequenceNo = 1, Comments = ["a"] }, new CommentsUpdatedEventDto { FixtureId = "F1", SequenceNo = 2, Comments = ["b"] }]);

        // The append failure is expected to reach the caller.
        await Assert.ThrowsAsync<HttpRequestException>(() => Fixtures(client, events).SubmitPostGameEdit("F1"));

        // Only the lock, append and unlock calls are kept, so other recorded calls don't disturb
        // the order. Unlock must follow the failed append.
        Assert.Equal(["Lock", "AppendEvents", "Unlock"], store.Calls.Select(c => c.Method).Where(m => m is "Lock" or "AppendEvents" or "Unlock"));
    }
}
