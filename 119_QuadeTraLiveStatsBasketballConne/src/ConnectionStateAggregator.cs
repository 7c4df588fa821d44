/*
 * Tracks game state per fixture from the event stream and decides when each of four publishing
 * feeds for a fixture is scheduled, started and stopped: RemoteDataStore, LiveStream, Heartbeat
 * and RemoteDataPublisher. Game events registered with the base Dispatcher update the fixture's
 * aggregated value. Unless that value says post-game edit or re-streaming, they then request a
 * publish scheduler on every feed. Each schedule or stop request carries a callback that raises
 * that feed's Started or Stopped event. The class subscribes to its own events, so each raise also
 * enables or disables the feed. Heartbeat and RemoteDataPublisher events carry the publishing
 * fixture id, which their handlers map back to the original id.
 */
using System;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Services;
using QuadeTra.LiveStats.Connection.Services.Schedulers;
using QuadeTra.LiveStats.Connection.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.DataContracts.Events;
using Microsoft.Extensions.Options;
using FeedType = QuadeTra.LiveStats.Models.FeedType;

namespace QuadeTra.LiveStats.Basketball.Connection
{
    /// <summary>
    /// Exposes one Started/Stopped event pair for each of the four publish-state service interfaces
    /// it implements, while all pairs share the per-fixture aggregated value kept by the base
    /// class.
    /// </summary>
    public sealed class ConnectionStateAggregator :
        ConnectionStateAggregatorBase,
        IRemoteDataStorePublishStateService,
        DataWarehouse.LiveStream.ILiveStreamPublishStateService,
        RemoteData.Heartbeat.Interfaces.IHeartbeatPublishStateService,
        RemoteData.Publisher.Interfaces.IPublishStateService
    {
        /// <summary>
        /// Read by SetPublishable and by the IsPostGameEdit, IsReStreaming and IsGameTakeover
        /// overrides; a fixture missing from it counts as not publishable and as having none of
        /// those flags.
        /// </summary>
        private readonly ILocalGameRepository _localGamesRepository;
        /// <summary>
        /// Supplies the last published event and message sequence numbers sent with PublishStarted,
        /// looked up by the original fixture id.
        /// </summary>
        private readonly IRemotePublisherPublishStatusRepository _remotePublisherRepository;
        /// <summary>
        /// Translates between the local fixture id and the id used on the Heartbeat and
        /// RemoteDataPublisher events.
        /// </summary>
        private readonly IPublishingFixtureIdHelper _publishingFixtureIdHelper;
        private readonly ISetupDataProvider _setupDataProvider;
        
        /// <summary>
        /// All eight events are raised only from the scheduler callbacks built in
        /// StartPublishScheduler and StopPublish, each raise wrapped in a try/catch that logs and
        /// swallows handler exceptions.
        /// </summary>
        public event EventHandler<RemoteDataStorePublishStateEventArgs>? RemoteDataStorePublishStarted;
        public event EventHandler<RemoteDataStorePublishStateEventArgs>? RemoteDataStorePublishStopped;
        public event EventHandler<DataWarehouse.LiveStream.LiveStreamPublishStateEventArgs>? LiveStreamPublishStarted;
        public event EventHandler<DataWarehouse.LiveStream.LiveStreamPublishStateEventArgs>? LiveStreamPublishStopped;
        /// <summary>
        /// Heartbeat events carry the publishing fixture id, not the local one.
        /// </summary>
        public event EventHandler<RemoteData.Heartbeat.Models.HeartbeatPublishStateEventArgs>? HeartbeatPublishStarted;
        public event EventHandler<RemoteData.Heartbeat.Models.HeartbeatPublishStateEventArgs>? HeartbeatPublishStopped;
        /// <summary>
        /// PublishStarted and PublishStopped belong to FeedType.RemoteDataPublisher and also carry
        /// the publishing fixture id.
        /// </summary>
        public event EventHandler<PublishStartedEventArgs>? PublishStarted;
        public event EventHandler<PublishStateEventArgs>? PublishStopped;
    
        /// <summary>
        /// Hands the base a new ActionSchedulerFactory built on the same TimeProvider;
        /// AllowToConnect and AllowToSchedule read the current time through the base TimeProvider
        /// property.
        /// </summary>
        public ConnectionStateAggregator(
            TimeProvider timeProvider,
            IEventStreamSubscriber eventStreamSubscriber,
            ILocalGameRepository localGamesRepository,
            IAuthenticationService authenticationService,
            IPublishingFixtureIdHelper publishingFixtureIdHelper,
            IRemotePublisherPublishStatusRepository remotePublisherRepository,
            ISetupDataProvider setupDataProvider,
            IOptions<ConnectionSettings> options)
            : base(timeProvider, eventStreamSubscriber, new ActionSchedulerFactory(timeProvider), authenticationService, options)
        {
            _localGamesRepository = localGamesRepository;
            _publishingFixtureIdHelper = publishingFixtureIdHelper;
            _remotePublisherRepository = remotePublisherRepository;
            _setupDataProvider = setupDataProvider;

            // Each of these four handlers writes one field of the fixture's aggregated value and
            // then decides whether to request publish schedulers.
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>(this, ApplyEvent);
            Dispatcher.Register<PregameStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<MatchStartedEventDto>(this, ApplyEvent);
            
            // These self-subscriptions are added in the constructor before any outside subscriber
            // can attach, so they run first on every raise. A Started raise enables the feed's
            // publishing connection and a Stopped raise disables it.
            RemoteDataStorePublishStarted += OnRemoteDataStorePublishStarted;
            RemoteDataStorePublishStopped += OnRemoteDataStorePublishStopped;
            LiveStreamPublishStarted += OnLiveStreamPublishStarted;
            LiveStreamPublishStopped += OnLiveStreamPublishStopped;
            HeartbeatPublishStarted += OnHeartbeatPublishStarted;
            HeartbeatPublishStopped += OnHeartbeatPublishStopped;
            PublishStarted += OnPublishStarted;
            PublishStopped += OnPublishStopped;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as (time check passed AND setup
        /// completed) OR game started. A started game may connect before its scheduled time or
        /// without a PregameStarted event. A game whose setup is completed but whose time check has
        /// not passed gets false until MatchStarted sets IsGameStarted.
        /// </summary>
        protected override bool AllowToConnect(FeedType feed, ConnectionType connectionType, ConnectionStateValue value)
        {
            return value.IsTimeForConnectionStart(feed, connectionType, TimeProvider.GetUtcNow().UtcDateTime) && value.IsGameSetupCompleted
                   || value.IsGameStarted;
        }

        /// <summary>
        /// True only while the time check has not passed and setup is completed. Without completed
        /// setup, neither this nor AllowToConnect returns true unless the game has started. A
        /// started game that is set up but still before its time passes both checks.
        /// </summary>
        protected override bool AllowToSchedule(FeedType feed, ConnectionType connectionType, ConnectionStateValue value)
        {
            return value.IsTimeForConnectionStart(feed, connectionType, TimeProvider.GetUtcNow().UtcDateTime) == false
                && value.IsGameSetupCompleted;
        }

        /// <summary>
        /// IsGameStarted is set before the early return, so the flag is recorded even when nothing
        /// is scheduled. That flag alone is enough for AllowToConnect.
        /// </summary>
        private void ApplyEvent(MatchStartedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            
            value.IsGameStarted = true;

            // Post-game edit and re-streaming fixtures never request schedulers from these events.
            // The flags are read from the aggregated value here, not from the local game
            // repository.
            if (value.IsPostGameEdit || value.IsReStreaming)
            {
                return;
            }
            
            // Same four feeds in the same order as StartAllPublishSchedulers.
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(@event.FixtureId, FeedType.LiveStream);
            StartPublishScheduler(@event.FixtureId, FeedType.Heartbeat);
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataPublisher);
        }

        /// <summary>
        /// Records the scheduled start time, then requests all four schedulers again unless
        /// post-game edit or re-streaming. The V2 handler below does the same with the V2 payload,
        /// so a change to one belongs in both.
        /// </summary>
        private void ApplyEvent(GeneralGameDetailsUpdatedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            value.GameStartTimeUtc = @event.GameDetails.ScheduledOn;

            if (value.IsPostGameEdit || value.IsReStreaming)
            {
                return;
            }
            
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(@event.FixtureId, FeedType.LiveStream);
            StartPublishScheduler(@event.FixtureId, FeedType.Heartbeat);
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataPublisher);
        }
        
        private void ApplyEvent(GeneralGameDetailsUpdatedEventDtoV2 @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            value.GameStartTimeUtc = @event.GameDetails.ScheduledOn;

            if (value.IsPostGameEdit || value.IsReStreaming)
            {
                return;
            }
            
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(@event.FixtureId, FeedType.LiveStream);
            StartPublishScheduler(@event.FixtureId, FeedType.Heartbeat);
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataPublisher);
        }
        
        /// <summary>
        /// PregameStarted is the only event here that marks setup completed, which both
        /// AllowToConnect and AllowToSchedule require for a game not yet started.
        /// </summary>
        private void ApplyEvent(PregameStartedEventDto @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            value.IsGameSetupCompleted = true;

            if (value.IsPostGameEdit || value.IsReStreaming)
            {
                return;
            }
            
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(@event.FixtureId, FeedType.LiveStream);
            StartPublishScheduler(@event.FixtureId, FeedType.Heartbeat);
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataPublisher);
        }
        
        /// <summary>
        /// RemoteDataStore maps to RaisePublishStarted, which raises RemoteDataStorePublishStarted
        /// rather than PublishStarted. Any FeedType other than these four throws
        /// ArgumentOutOfRangeException. A new feed therefore needs a case here, in StopPublish and
        /// in both All methods.
        /// </summary>
        public override void StartPublishScheduler(string fixtureId, FeedType publishType)
        {
            switch (publishType)
            {
                case FeedType.RemoteDataStore:
                    // The lambda captures the local fixture id. Mapping to a publishing id happens
                    // only inside the Raise methods, when the action runs.
                    Schedule(fixtureId, publishType, ConnectionType.Publishing, () => RaisePublishStarted(fixtureId));
                    break;

                case FeedType.LiveStream:
                    Schedule(fixtureId, publishType, ConnectionType.Publishing, () => RaiseLiveStreamPublishStarted(fixtureId));
                    break;

                case FeedType.Heartbeat:
                    Schedule(fixtureId, publishType, ConnectionType.Publishing, () => RaiseHeartbeatPublishStarted(fixtureId));
                    break;
                
                case FeedType.RemoteDataPublisher:
                    Schedule(fixtureId, publishType, ConnectionType.Publishing, () => RaiseRemoteDataPublisherPublishStarted(fixtureId));
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
            }
        }

        /// <summary>
        /// Mirrors StartPublishScheduler: when Stop runs the callback, it raises the feed's Stopped
        /// event, and the constructor's own handler then disables the feed.
        /// </summary>
        public override void StopPublish(string fixtureId, FeedType publishType)
        {
            switch (publishType)
            {
                case FeedType.RemoteDataStore:
                    Stop(fixtureId, publishType, ConnectionType.Publishing, () => RaisePublishStopped(fixtureId));
                    break;

                case FeedType.LiveStream:
                    Stop(fixtureId, publishType, ConnectionType.Publishing, () => RaiseLiveStreamPublishStopped(fixtureId));
                    break;

                case FeedType.Heartbeat:
                    Stop(fixtureId, publishType, ConnectionType.Publishing, () => RaiseHeartbeatPublishStopped(fixtureId));
                    break;

                case FeedType.RemoteDataPublisher:
                    Stop(fixtureId, publishType, ConnectionType.Publishing, () => RaiseRemoteDataPublisherPublishStopped(fixtureId));
                    break;
                
                default:
                    throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
            }
        }

        public override void StartAllPublishSchedulers(string fixtureId)
        {
            StartPublishScheduler(fixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(fixtureId, FeedType.LiveStream);
            StartPublishScheduler(fixtureId, FeedType.Heartbeat);
            StartPublishScheduler(fixtureId, FeedType.RemoteDataPublisher);
        }

        /// <summary>
        /// Every call goes through StopPublish with a known feed, so the default branch there
        /// cannot be reached from here.
        /// </summary>
        public override void StopAllPublishes(string fixtureId)
        {
            StopPublish(fixtureId, FeedType.RemoteDataStore);
            StopPublish(fixtureId, FeedType.LiveStream);
            StopPublish(fixtureId, FeedType.Heartbeat);
            StopPublish(fixtureId, FeedType.RemoteDataPublisher);
        }

        /// <summary>
        /// The same rule as the basketball publish aggregator: only a remote game that is not being
        /// edited after the game publishes; a fixture missing from the local repository does not.
        /// </summary>
        protected override void SetPublishable(string fixtureId, FeedType feed, Action<bool> setPublishable)
        {
            var localGame = _localGamesRepository.Get(fixtureId);
            // The property pattern yields false when Get returns null, so setPublishable is called
            // exactly once either way.
            setPublishable(localGame is { GameKind: GameKind.Remote, IsPostGameEdit: false });
        }

        public override void StartSubscriberScheduler(string fixtureId, FeedType feed)
        {
            //We no longer schedule subscribes from here.
        }

        public override void StopSubscriber(string fixtureId, FeedType feed)
        {
            //We no longer schedule subscribes from here.
        }

        public override void StartAllSubscribersSchedulers(string fixtureId)
        {
            //We no longer schedule subscribes from here.
        }

        public override void StopAllSubscribers(string fixtureId)
        {
            //We no longer schedule subscribes from here.
        }
        
        protected override void SetSubscribable(string fixtureId, FeedType feed, Action<bool> setSubscribable)
        {
            //This is never subscribable
            setSubscribable(false);
        }

        /// <summary>
        /// Each of these three lookups returns false for a fixture absent from the local
        /// repository.
        /// </summary>
        protected override bool IsPostGameEdit(string fixtureId)
        {
            var game = _localGamesRepository.Get(fixtureId);
            return game != null && game.IsPostGameEdit;
        }

        protected override bool IsReStreaming(string fixtureId)
        {
            var game = _localGamesRepository.Get(fixtureId);
            return game != null && game.IsReStreaming;
        }

        protected override bool IsGameTakeover(string fixtureId)
        {
            var game = _localGamesRepository.Get(fixtureId);
            return game != null && game.IsGameTakeover;
        }

        private void OnRemoteDataStorePublishStarted(object? sender, RemoteDataStorePublishStateEventArgs e)
        {
            // RemoteDataStore events belong to FeedType.RemoteDataStore, not
            // FeedType.RemoteDataPublisher.
            Enable(e.FixtureId, FeedType.RemoteDataStore, ConnectionType.Publishing);
        }

        private void OnRemoteDataStorePublishStopped(object? sender, RemoteDataStorePublishStateEventArgs e)
        {
            Disable(e.FixtureId, FeedType.RemoteDataStore, ConnectionType.Publishing);
        }

        private void OnLiveStreamPublishStarted(object? sender, DataWarehouse.LiveStream.LiveStreamPublishStateEventArgs e)
        {
            Enable(e.FixtureId, FeedType.LiveStream, ConnectionType.Publishing);
        }

        private void OnLiveStreamPublishStopped(object? sender, DataWarehouse.LiveStream.LiveStreamPublishStateEventArgs e)
        {
            Disable(e.FixtureId, FeedType.LiveStream, ConnectionType.Publishing);
        }

        /// <summary>
        /// The event holds the publishing id set by RaiseHeartbeatPublishStarted. Mapping it back
        /// keeps Enable on the same local id the scheduler was given. An id with no mapping comes
        /// back unchanged.
        /// </summary>
        private void OnHeartbeatPublishStarted(object? sender, RemoteData.Heartbeat.Models.HeartbeatPublishStateEventArgs e)
        {
            var originalFixtureId = _publishingFixtureIdHelper.GetOriginalFixtureId(e.FixtureId);
            Enable(originalFixtureId, FeedType.Heartbeat, ConnectionType.Publishing);
        }

        private void OnHeartbeatPublishStopped(object? sender, RemoteData.Heartbeat.Models.HeartbeatPublishStateEventArgs e)
        {
            var originalFixtureId = _publishingFixtureIdHelper.GetOriginalFixtureId(e.FixtureId);
            Disable(originalFixtureId, FeedType.Heartbeat, ConnectionType.Publishing);
        }

        /// <summary>
        /// Same reverse mapping as Heartbeat, for the RemoteDataPublisher feed.
        /// </summary>
        private void OnPublishStarted(object? sender, PublishStateEventArgs e)
        {
            var originalFixtureId = _publishingFixtureIdHelper.GetOriginalFixtureId(e.FixtureId);
            Enable(originalFixtureId, FeedType.RemoteDataPublisher, ConnectionType.Publishing);
        }

        private void OnPublishStopped(object? sender, PublishStateEventArgs e)
        {
            var originalFixtureId = _publishingFixtureIdHelper.GetOriginalFixtureId(e.FixtureId);
            Disable(originalFixtureId, FeedType.RemoteDataPublisher, ConnectionType.Publishing);
        }
        
        /// <summary>
        /// A subscriber exception is logged and swallowed so it does not escape the scheduled
        /// callback. A multicast invocation stops at the first handler that throws, so later
        /// subscribers miss that raise.
        /// </summary>
        private void RaisePublishStarted(string fixtureId)
        {
            try
            {
                RemoteDataStorePublishStarted?.Invoke(this, new RemoteDataStorePublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(RemoteDataStorePublishStarted));
            }
        }

        private void RaisePublishStopped(string fixtureId)
        {
            try
            {
                RemoteDataStorePublishStopped?.Invoke(this, new RemoteDataStorePublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(RemoteDataStorePublishStopped));
            }
        }

        private void RaiseLiveStreamPublishStarted(string fixtureId)
        {
            try
            {
                LiveStreamPublishStarted?.Invoke(this, new DataWarehouse.LiveStream.LiveStreamPublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(LiveStreamPublishStarted));
            }
        }

        private void RaiseLiveStreamPublishStopped(string fixtureId)
        {
            try
            {
                LiveStreamPublishStopped?.Invoke(this, new DataWarehouse.LiveStream.LiveStreamPublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(LiveStreamPublishStopped));
            }
        }

        private void RaiseHeartbeatPublishStarted(string fixtureId)
        {
            try
            {
                // Mapping happens inside the try, so a failing lookup is logged the same way as a
                // handler error.
                fixtureId = _publishingFixtureIdHelper.GetPublishingFixtureId(fixtureId);
                HeartbeatPublishStarted?.Invoke(this, new RemoteData.Heartbeat.Models.HeartbeatPublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(HeartbeatPublishStarted));
            }
        }

        private void RaiseHeartbeatPublishStopped(string fixtureId)
        {
            try
            {
                fixtureId = _publishingFixtureIdHelper.GetPublishingFixtureId(fixtureId);
                HeartbeatPublishStopped?.Invoke(this, new RemoteData.Heartbeat.Models.HeartbeatPublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(HeartbeatPublishStopped));
            }
        }

        private void RaiseRemoteDataPublisherPublishStarted(string fixtureId)
        {
            try
            {
                // The repository is queried with the original id before the next line replaces it
                // with the publishing id, so swapping the two lines changes the key. Both sequence
                // numbers are null when no record exists.
                var remotePublisher = _remotePublisherRepository.Get(fixtureId);
                fixtureId = _publishingFixtureIdHelper.GetPublishingFixtureId(fixtureId);
                
                PublishStarted?.Invoke(this, new PublishStartedEventArgs(
                    fixtureId,
                    remotePublisher?.LastPublishedEventSequenceNo,
                    remotePublisher?.LastPublishedMessageSequenceNo));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(PublishStarted));
            }
        }

        private void RaiseRemoteDataPublisherPublishStopped(string fixtureId)
        {
            try
            {
                // Only the publishing id is sent; OnPublishStopped maps it back to the local one.
                fixtureId = _publishingFixtureIdHelper.GetPublishingFixtureId(fixtureId);
                PublishStopped?.Invoke(this, new PublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(PublishStopped));
            }
        }
    }
}
