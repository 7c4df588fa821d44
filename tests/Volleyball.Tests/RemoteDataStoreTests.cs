/*
 * Tests publishing the recorded set to a remote data store and importing a finalized remote game.
 * RemoteStore implements IResilientRemoteDataStoreClient in memory, keeping metadata, fixture
 * data, a finalized flag and the appended events. Games keeps the local games list in a
 * dictionary. The publishing test runs the sending service from a container built by
 * RecordedSet.Open and waits until every stored event has arrived. The import test fills the
 * remote store first and then runs ImportRemoteFixtureService against an empty event store.
 */
using QuadeTra.LiveStats.EventStore;
using System.Reflection;
using Autofac;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Prematch;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Xunit;
using GameState = QuadeTra.LiveStats.Models.GameState;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class RemoteDataStoreTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test records its own set and gets its
    /// own remote store.
    /// </summary>
    private readonly RecordedSet _set = new();
    private readonly IResilientRemoteDataStoreClient _remote = RemoteStore.Create();
    private RemoteStore Remote => (RemoteStore)(object)_remote;

    /// <summary>Test helper: a remote data store on this machine that keeps one fixture in memory.</summary>
    public class RemoteStore : DispatchProxy
    {
        /// <summary>
        /// Invoke writes these fields, and the tests read them or set them in advance.
        /// </summary>
        public string Metadata, Data;
        public bool Finalized;
        public List<EventDto> Events { get; } = [];

        public static IResilientRemoteDataStoreClient Create() => Create<IResilientRemoteDataStoreClient, RemoteStore>();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // The test polls Events under this same lock while the sending service is working.
            lock (Events)
            {
                // Calls are told apart by the type of their first argument, and each assignment
                // arm yields the value it assigned. GetFixture answers null while no metadata is
                // stored. The two name-based arms catch GetFixtureData and GetFixtureFiles only
                // when the first argument matched no type arm.
                object answer = args.FirstOrDefault() switch
                {
                    CreateFixtureRequest create => Metadata = create.Metadata,
                    UpdateFixtureRequest update => Metadata = update.Metadata,
                    SaveFixtureDataRequest save => Data = save.Data,
                    AppendEventsRequest append => Append(append),
                    FinalizeGameRequest => Finalized = true,
                    GetFixtureRequest => Metadata == null ? null : new GetFixtureResponse
                    {
                        Fixture = new FixtureDto { FixtureId = ScoresheetFixture.FixtureId, Metadata = Metadata, IsGameFinalized = Finalized, EventCount = Events.Count, LastUpdatedTimeUtc = DateTime.UtcNow }
                    },
                    GetEventsBatchRequest => new GetEventsResponse { Events = Events.ToList() },
                    _ when method.Name == nameof(IResilientRemoteDataStoreClient.GetFixtureData) => new GetFixtureDataResponse { Data = Data },
                    _ when method.Name == nameof(IResilientRemoteDataStoreClient.GetFixtureFiles) => new GetFixtureFilesResponse { Files = [] },
                    _ => null
                };
                var type = method.ReturnType;
                // Task and void methods are answered with a completed task, and any answer is
                // dropped.
                if (type == typeof(Task) || type == typeof(void)) return Task.CompletedTask;
                // Every other method is expected to return Task<T>, so the answer is wrapped in
                // Task.FromResult<T>.
                return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(null, [answer]);
            }
        }

        private AppendEventsResponse Append(AppendEventsRequest append)
        {
            Events.AddRange(append.Events!);
            // Reports the total event count as the last valid sequence number. Appending 5 events
            // to 3 reports 8.
            return new AppendEventsResponse { LastValidSequenceNo = Events.Count };
        }
    }

    /// <summary>Test helper: the local games list, kept in memory.</summary>
    public class Games : DispatchProxy
    {
        public Dictionary<string, LocalGame> Stored { get; } = [];

        /// <summary>
        /// Get answers only when it is given a string id. Store overwrites by FixtureId, Delete
        /// removes the entry, and any other call returns null.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
        {
            nameof(ILocalGameRepository.Get) when args[0] is string id => Stored.GetValueOrDefault(id),
            nameof(ILocalGameRepository.Store) => Stored[((LocalGame)args[0]).FixtureId] = (LocalGame)args[0],
            nameof(ILocalGameRepository.Delete) => Stored.Remove((string)args[0]),
            _ => null
        };
    }

    private static ILocalGameRepository LocalGames(out Games games)
    {
        var repository = DispatchProxy.Create<ILocalGameRepository, Games>();
        games = (Games)(object)repository;
        return repository;
    }

    [Fact]
    public void The_recorded_game_is_published_with_its_metadata_fixture_data_and_events()
    {
        // One rally in which TeamOne's player 11 serves and TeamTwo wins the point.
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamTwo);
        var localGames = LocalGames(out var games);
        // The local record supplies the stream key and ApplicationVersion "7.1", which the
        // published fixture data is expected to contain.
        games.Stored[ScoresheetFixture.FixtureId] = new LocalGame
        {
            FixtureId = ScoresheetFixture.FixtureId, StreamKey = "stream-1", GameKind = GameKind.Remote, LastUpdatedAtUtc = DateTime.UtcNow, ApplicationVersion = "7.1"
        };
        // Adds null loggers for every ILogger<T>, the in-memory games and remote store, a default
        // machine id provider, and the mapper. It also registers the sending-service factories and
        // fixture data providers from the remote data store assembly as singletons. The hook
        // creates the IFixtureDataProvider singleton before the stream replays.
        var container = _set.Open(b =>
        {
            b.RegisterGeneric(typeof(NullLogger<>)).As(typeof(ILogger<>));
            b.RegisterInstance(localGames);
            b.RegisterInstance(_remote);
            b.RegisterInstance(RecordedSet.Nothing.Of<IMachineIdProvider>());
            b.RegisterType<EventDataMapper>().AsImplementedInterfaces();
            b.RegisterAssemblyTypes(typeof(RemoteDataStoreService).Assembly)
                .Where(t => typeof(IRemoteDataStoreSendingServiceFactory).IsAssignableFrom(t) || typeof(IFixtureDataProvider).IsAssignableFrom(t))
                .AsImplementedInterfaces().SingleInstance();
        }, c => c.Resolve<IFixtureDataProvider>());

        var sending = container.Resolve<IRemoteDataStoreSendingServiceFactory>().Create();
        sending.StartProcessing(ScoresheetFixture.FixtureId);
        // The number of events stored locally is the count the remote store must reach.
        var stored = _set.Game.Store.Load(ScoresheetFixture.FixtureId).Length;
        // Waits up to ten seconds for the remote event count to equal the stored count.
        // Assert.True fails on timeout.
        Assert.True(SpinWait.SpinUntil(() => { lock (Remote.Events) return Remote.Events.Count == stored; }, TimeSpan.FromSeconds(10)));
        sending.StopProcessing(ScoresheetFixture.FixtureId);

        Assert.Contains("\"TeamOneName\":\"Sand Sharks\"", Remote.Metadata);
        Assert.Contains("\"CompetitionName\":\"Beach Tour\"", Remote.Metadata);
        Assert.Contains("7.1", Remote.Data);
        // Sequence numbers must run from 1 to the stored count in order, for example 1 to 12 for
        // twelve events.
        Assert.Equal(Enumerable.Range(1, stored), Remote.Events.Select(e => e.SequenceNo));
    }

    [Fact]
    public async Task A_finalized_remote_game_is_imported_as_a_finalized_remote_game()
    {
        // The metadata says "inProgress", yet the fixture is marked finalized. The test expects
        // the finalized flag to decide the local state.
        Remote.Metadata = "{\"TeamOneName\":\"Sand Sharks\",\"TeamTwoName\":\"Net Gains\",\"GameState\":\"inProgress\"}";
        Remote.Finalized = true;
        // The recorded events are mapped into DTOs with stream key "key", as they would have been
        // appended.
        Remote.Events.AddRange(new EventDataMapper().GetAppendEventRequest(ScoresheetFixture.FixtureId, _set.Events(), "key").Events!);
        var localGames = LocalGames(out var games);
        // The import writes into this empty store, and the final assertion counts its events.
        var events = new InMemoryEventStore();
        var import = new ImportRemoteFixtureService(NullLogger<ImportRemoteFixtureService>.Instance, RecordedSet.Nothing.Of<IMachineIdProvider>(),
            _remote, RecordedSet.Nothing.Of<IPrematchService>(), localGames, events, new EventDataMapper());

        await import.ImportFixture(ScoresheetFixture.FixtureId, "stream-1", new ImportFixtureSettings());

        var game = games.Stored[ScoresheetFixture.FixtureId];
        Assert.Equal((GameKind.Remote, GameState.Finalized, "Sand Sharks", "stream-1"), (game.GameKind, game.GameState, game.TeamOneName, game.StreamKey));
        Assert.Equal(Remote.Events.Count, events.Load(ScoresheetFixture.FixtureId).Length);
    }
}
