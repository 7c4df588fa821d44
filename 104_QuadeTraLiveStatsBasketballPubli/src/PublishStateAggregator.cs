/*
 * Tracks, per fixture, whether basketball live stats may be published to a remote data store and
 * to a live stream, building on a shared base aggregator. Events from the event stream are routed
 * through the dispatcher to the ApplyEvent overloads: pregame and match start schedule both
 * publish kinds, and a game-details update records the scheduled start time. Starting and stopping
 * go through base methods that receive a callback raising this class's own start or stop event.
 * The constructor subscribes the class to those same events, turning each into EnablePublish or
 * DisablePublish, so outside listeners and the internal state react to one signal. Publishability
 * comes from the local game repository.
 */
using System;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Publish;
using QuadeTra.LiveStats.Publish.Models;
using QuadeTra.LiveStats.Publish.Schedulers;
using QuadeTra.LiveStats.Publish.Settings;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Options;
using BasketballGeneralGameDetailsUpdatedEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GeneralGameDetailsUpdatedEventDto;

namespace QuadeTra.LiveStats.Basketball.Publish;

public sealed class PublishStateAggregator : PublishStateAggregatorBase, IRemoteDataStorePublishStateService, ILiveStreamPublishStateService
{
    /// <summary>
    /// Supplies the game kind and post-game edit flag read by SetPublishable and IsPostGameEdit.
    /// </summary>
    private readonly ILocalGameRepository _localGamesRepository;

    public event EventHandler<RemoteDataStorePublishStateEventArgs>? RemoteDataStorePublishStarted;

    public event EventHandler<RemoteDataStorePublishStateEventArgs>? RemoteDataStorePublishStopped;

    public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStarted;

    public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStopped;

    public PublishStateAggregator(IEventStreamSubscriber eventStreamSubscriber,
        ILocalGameRepository localGamesRepository,
        IAuthenticationService authenticationService,
        IOptions<PublishSettings> options)
        : base(eventStreamSubscriber, new ActionSchedulerFactory(), authenticationService, options, 0)
    {
        _localGamesRepository = localGamesRepository;

        // Each registration binds one event type to the ApplyEvent overload whose parameter
        // matches it, chosen by overload resolution on the delegate type.
        Dispatcher.Register<BasketballGeneralGameDetailsUpdatedEventDto>(this, ApplyEvent);
        Dispatcher.Register<PregameStartedEventDto>(this, ApplyEvent);
        Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);

        // Added in the constructor, these handlers sit first in each event's invocation list, so
        // internal enable or disable runs before any outside subscriber; if one of them throws,
        // later subscribers are skipped.
        RemoteDataStorePublishStarted += OnRemoteDataStorePublishStarted;
        RemoteDataStorePublishStopped += OnRemoteDataStorePublishStopped;
        LiveStreamPublishStarted += OnLiveStreamPublishStarted;
        LiveStreamPublishStopped += OnLiveStreamPublishStopped;
    }

    private void ApplyEvent(MatchStartedEventDto @event)
    {
        // Creates the per-fixture entry on demand, so a match start for a fixture with no earlier
        // events still has state to mark.
        PublishStateValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

        aggregatedValue.IsGameStarted = true;

        // Match start schedules the same two publish kinds as pregame, so a fixture whose pregame
        // event was missed still gets both schedulers.
        StartPublishScheduler(@event.FixtureId, PublishType.RemoteDataStore);
        StartPublishScheduler(@event.FixtureId, PublishType.LiveStream);
    }

    private void ApplyEvent(BasketballGeneralGameDetailsUpdatedEventDto @event)
    {
        PublishStateValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

        // Only records the scheduled start time; no scheduler is started here.
        aggregatedValue.GameStartTimeUtc = @event.GameDetails.ScheduledOn;
    }

    private void ApplyEvent(PregameStartedEventDto @event)
    {
        // Pregame schedules publishing without touching the aggregated value, so IsGameStarted
        // stays unchanged until MatchStarted arrives.
        StartPublishScheduler(@event.FixtureId, PublishType.RemoteDataStore);
        StartPublishScheduler(@event.FixtureId, PublishType.LiveStream);
    }

    public override void StartPublishScheduler(string fixtureId, PublishType publishType)
    {
        // Each publish type pairs with its own raise method; an enum value outside the two cases,
        // such as an out-of-range cast integer, throws.
        switch (publishType)
        {
            case PublishType.RemoteDataStore:
                SchedulePublish(fixtureId, publishType, () => { RaisePublishStarted(fixtureId); });
                break;

            case PublishType.LiveStream:
                SchedulePublish(fixtureId, publishType, () => { RaiseLiveStreamPublishStarted(fixtureId); });
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
        }
    }

    public override void StopPublish(string fixtureId, PublishType publishType)
    {
        switch (publishType)
        {
            case PublishType.RemoteDataStore:
                // Three arguments select the other StopPublish overload, not this override, so the
                // call does not recurse.
                StopPublish(fixtureId, publishType, () => { RaisePublishStopped(fixtureId); });
                break;

            case PublishType.LiveStream:
                StopPublish(fixtureId, publishType, () => { RaiseLiveStreamPublishStopped(fixtureId); });
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
        }
    }

    public override void StartAllPublishSchedulers(string fixtureId)
    {
        // Remote data store is always started before live stream; StopAllPublishes keeps the same
        // order.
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
        var localGame = _localGamesRepository.Get(fixtureId);
        // Publishable only when the local game exists, is a remote (live) game and is not in post-game
        // edit; a fixture missing from the repository yields false.
        var newValue = localGame is { GameKind: GameKind.Remote, IsPostGameEdit: false };

        // The base supplies the setter; this method only computes the flag. Example: a Remote game
        // with IsPostGameEdit true gives false.
        setPublishable(newValue);
    }

    protected override bool IsPostGameEdit(string fixtureId)
    {
        // A fixture missing from the repository counts as not in post-game edit.
        return _localGamesRepository.Get(fixtureId)?.IsPostGameEdit ?? false;
    }

    protected override bool IsReStreaming(string fixtureId)
    {
        // Re-stream functionality doesn't exist for Basketball.
        return false;
    }

    protected override bool IsGameTakeover(string fixtureId)
    {
        // Game takeover functionality doesn't exist for Basketball.
        return false;
    }

    private void OnRemoteDataStorePublishStarted(object? sender, RemoteDataStorePublishStateEventArgs e)
    {
        // Turns this class's own started event into the base enable call for the matching publish
        // type.
        EnablePublish(e.FixtureId, PublishType.RemoteDataStore);
    }

    private void OnRemoteDataStorePublishStopped(object? sender, RemoteDataStorePublishStateEventArgs e)
    {
        DisablePublish(e.FixtureId, PublishType.RemoteDataStore);
    }

    private void OnLiveStreamPublishStarted(object? sender, LiveStreamPublishStateEventArgs e)
    {
        EnablePublish(e.FixtureId, PublishType.LiveStream);
    }

    private void OnLiveStreamPublishStopped(object? sender, LiveStreamPublishStateEventArgs e)
    {
        DisablePublish(e.FixtureId, PublishType.LiveStream);
    }

    private void RaisePublishStarted(string fixtureId)
    {
        // Subscriber exceptions are logged and swallowed, so they never reach the scheduler
        // callback; subscribers after the one that throws do not run for this raise.
        try
        {
            RemoteDataStorePublishStarted?.Invoke(this, new RemoteDataStorePublishStateEventArgs(fixtureId));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(RemoteDataStorePublishStarted));
        }
    }

    private void RaisePublishStopped(string fixtureId)
    {
        try
        {
            RemoteDataStorePublishStopped?.Invoke(this, new RemoteDataStorePublishStateEventArgs(fixtureId));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(RemoteDataStorePublishStopped));
        }
    }

    private void RaiseLiveStreamPublishStarted(string fixtureId)
    {
        try
        {
            LiveStreamPublishStarted?.Invoke(this, new LiveStreamPublishStateEventArgs(fixtureId));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(LiveStreamPublishStarted));
        }
    }

    private void RaiseLiveStreamPublishStopped(string fixtureId)
    {
        try
        {
            LiveStreamPublishStopped?.Invoke(this, new LiveStreamPublishStateEventArgs(fixtureId));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(LiveStreamPublishStopped));
        }
    }
}
