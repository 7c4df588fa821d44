/*
 * Tracks per fixture when a football game may be published to the remote data store and the live
 * stream. Registered domain events drive it: game details store the scheduled start time, and a
 * confirmed setup or a started game starts the schedulers of both publish types. Each scheduler
 * gets an action that raises the matching Started event, stop requests raise the Stopped events
 * the same way, and the constructor's own handlers turn those events into EnablePublish or
 * DisablePublish calls. Publishability and the edit, re-streaming and takeover flags come from the
 * local game repository.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Publish;
using QuadeTra.LiveStats.Publish.Models;
using QuadeTra.LiveStats.Publish.Schedulers;
using QuadeTra.LiveStats.Publish.Settings;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Football.Publisher;

/// <summary>
/// Decides when a football game is published to the remote data store and to the data-warehouse
/// live stream: both are scheduled once the set-up is confirmed or the game starts, relative to
/// the scheduled kick-off, and only a remote game that is not being edited after the match is
/// publishable.
/// </summary>
public sealed class PublishStatusAggregator : PublishStateAggregatorBase, IRemoteDataStorePublishStateService, ILiveStreamPublishStateService
{
    /// <summary>
    /// Source of the local game state behind every publishability and flag query below; a fixture
    /// with no local game reads as not publishable, with all flags false.
    /// </summary>
    private readonly ILocalGameRepository _localGamesRepository;

    public event EventHandler<RemoteDataStorePublishStateEventArgs>? RemoteDataStorePublishStarted;

    public event EventHandler<RemoteDataStorePublishStateEventArgs>? RemoteDataStorePublishStopped;

    public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStarted;

    public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStopped;

    public PublishStatusAggregator(IEventStreamSubscriber eventStreamSubscriber,
        ILocalGameRepository localGamesRepository,
        IAuthenticationService authenticationService,
        IOptions<PublishSettings> options)
        : base(eventStreamSubscriber, new ActionSchedulerFactory(), authenticationService, options, 0)
    {
        _localGamesRepository = localGamesRepository;

        // The registrations are made in the constructor, so events dispatched after construction
        // reach the handlers below.
        Dispatcher.Register<GameDetailsUpdatedEvent>(this, ApplyEvent);
        Dispatcher.Register<SetupConfirmedEvent>(this, ApplyEvent);
        Dispatcher.Register<GameStartedEvent>(this, ApplyEvent);

        // These handlers are attached first, so within each event they run before any outside
        // subscriber; each maps its event to EnablePublish or DisablePublish for its publish type.
        RemoteDataStorePublishStarted += (_, e) => EnablePublish(e.FixtureId, PublishType.RemoteDataStore);
        RemoteDataStorePublishStopped += (_, e) => DisablePublish(e.FixtureId, PublishType.RemoteDataStore);
        LiveStreamPublishStarted += (_, e) => EnablePublish(e.FixtureId, PublishType.LiveStream);
        LiveStreamPublishStopped += (_, e) => DisablePublish(e.FixtureId, PublishType.LiveStream);
    }

    private void ApplyEvent(GameDetailsUpdatedEvent @event)
    {
        // Only records the scheduled start on the fixture's aggregated value; no scheduler is
        // started here.
        GetOrCreateAggregatedValue(@event.FixtureId).GameStartTimeUtc = @event.GameDetails.ScheduledOn;
    }

    private void ApplyEvent(SetupConfirmedEvent @event)
    {
        StartAllPublishSchedulers(@event.FixtureId);
    }

    private void ApplyEvent(GameStartedEvent @event)
    {
        // The started flag is set before the schedulers start, so it is already true when they
        // run.
        GetOrCreateAggregatedValue(@event.FixtureId).IsGameStarted = true;
        StartAllPublishSchedulers(@event.FixtureId);
    }

    /// <summary>
    /// Hands the base SchedulePublish an action that raises the Started event for this type; the
    /// event fires only when the base runs that action.
    /// </summary>
    public override void StartPublishScheduler(string fixtureId, PublishType publishType)
    {
        switch (publishType)
        {
            case PublishType.RemoteDataStore:
                SchedulePublish(fixtureId, publishType, () => Raise(RemoteDataStorePublishStarted, new RemoteDataStorePublishStateEventArgs(fixtureId)));
                break;
            case PublishType.LiveStream:
                SchedulePublish(fixtureId, publishType, () => Raise(LiveStreamPublishStarted, new LiveStreamPublishStateEventArgs(fixtureId)));
                break;
            default:
                // Any PublishType other than RemoteDataStore and LiveStream is rejected.
                throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
        }
    }

    public override void StopPublish(string fixtureId, PublishType publishType)
    {
        switch (publishType)
        {
            case PublishType.RemoteDataStore:
                // Calls the base's three-argument StopPublish overload rather than this method, so
                // there is no recursion; the action raises the Stopped event.
                StopPublish(fixtureId, publishType, () => Raise(RemoteDataStorePublishStopped, new RemoteDataStorePublishStateEventArgs(fixtureId)));
                break;
            case PublishType.LiveStream:
                StopPublish(fixtureId, publishType, () => Raise(LiveStreamPublishStopped, new LiveStreamPublishStateEventArgs(fixtureId)));
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
        }
    }

    public override void StartAllPublishSchedulers(string fixtureId)
    {
        StartPublishScheduler(fixtureId, PublishType.RemoteDataStore);
        StartPublishScheduler(fixtureId, PublishType.LiveStream);
    }

    public override void StopAllPublishes(string fixtureId)
    {
        StopPublish(fixtureId, PublishType.RemoteDataStore);
        StopPublish(fixtureId, PublishType.LiveStream);
    }

    protected override void SetPublishable(string fixtureId, PublishType publishType, Action<bool> setPublishable)
    {
        // Publishable only when the local game exists, is a remote game and is not in post-game
        // edit; a remote game under post-game edit, for example, passes false.
        setPublishable(_localGamesRepository.Get(fixtureId) is { GameKind: GameKind.Remote, IsPostGameEdit: false });
    }

    protected override bool IsPostGameEdit(string fixtureId) => _localGamesRepository.Get(fixtureId)?.IsPostGameEdit ?? false;

    protected override bool IsReStreaming(string fixtureId) => _localGamesRepository.Get(fixtureId)?.IsReStreaming ?? false;

    protected override bool IsGameTakeover(string fixtureId) => _localGamesRepository.Get(fixtureId)?.IsGameTakeover ?? false;

    /// <summary>
    /// A failing subscriber is logged and does not break the scheduler callback.
    /// </summary>
    private void Raise<TArgs>(EventHandler<TArgs>? handler, TArgs args)
    {
        try
        {
            // If a subscriber throws, the remaining subscribers of that event are not called for
            // this raise; the exception is logged and not rethrown to the scheduler.
            handler?.Invoke(this, args);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", typeof(TArgs).Name);
        }
    }
}
