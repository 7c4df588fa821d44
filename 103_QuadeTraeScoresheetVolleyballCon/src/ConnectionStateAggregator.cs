/*
 * Tracks connection state per fixture for three publish feeds: the remote data store, the remote
 * data publisher and the heartbeat. It decides when each feed may start. Match-started,
 * game-details and setup-confirmed events update the aggregated state and, unless the game is in
 * post-game edit or re-streaming, ask for all three feeds to be scheduled. Scheduling is handed to
 * the base class with a callback that raises the feed's Started event. The class subscribes to its
 * own Started and Stopped events and turns them into Enable and Disable calls. Publishability and
 * the game-mode checks are read from the local game repository, and subscriber feeds are switched
 * off.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Models;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Connection.Services;
using QuadeTra.LiveStats.Connection.Services.Schedulers;
using QuadeTra.LiveStats.Connection.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Connection
{
    /// <summary>
    /// Exposes one Started and one Stopped event for each of the three publish feeds. Each event is
    /// raised only through the matching private Raise method, which passes the fixture id and, for
    /// starts, the sport id or resume sequence numbers.
    /// </summary>
    public sealed class ConnectionStateAggregator : ConnectionStateAggregatorBase, 
        IRemoteDataStorePublishStateService, 
        IPublishStateService,
        IHeartbeatPublishStateService
    {
        public event EventHandler<RemoteDataStorePublishStateEventArgs> RemoteDataStorePublishStarted;
        public event EventHandler<RemoteDataStorePublishStateEventArgs> RemoteDataStorePublishStopped;

        public event EventHandler<PublishStartedEventArgs> PublishStarted;
        public event EventHandler<PublishStateEventArgs> PublishStopped;

        public event EventHandler<HeartbeatPublishStateEventArgs> HeartbeatPublishStarted;
        public event EventHandler<HeartbeatPublishStateEventArgs> HeartbeatPublishStopped;

        /// <summary>
        /// Read on every publishability check and every post-game-edit, re-streaming or takeover
        /// check, so each answer reflects the stored game at that moment.
        /// </summary>
        private readonly ILocalGameRepository _localGamesRepository;
        /// <summary>
        /// Supplies the last published event and message sequence numbers when the remote data
        /// publisher feed starts.
        /// </summary>
        private readonly IRemotePublisherPublishStatusRepository _remotePublisherRepository;
        /// <summary>
        /// Looked up each time a publish scheduler starts, to get the sport id that the publisher
        /// and heartbeat start events carry.
        /// </summary>
        private readonly ISetupDataProvider _setupDataProvider;

        /// <summary>
        /// The scheduler factory is built from the same TimeProvider given to the base, so
        /// scheduled checks and the time comparisons in AllowToConnect and AllowToSchedule read one
        /// clock.
        /// </summary>
        public ConnectionStateAggregator(TimeProvider timeProvider, IEventStreamSubscriber eventStreamSubscriber, ILocalGameRepository localGamesRepository, IRemotePublisherPublishStatusRepository remotePublisherRepository, IAuthenticationService authenticationService, ISetupDataProvider setupDataProvider, IOptions<ConnectionSettings> options)
            : base(
                timeProvider,
                eventStreamSubscriber,
                new ActionSchedulerFactory(timeProvider),
                authenticationService,
                options)
        {
            _localGamesRepository = localGamesRepository;
            _remotePublisherRepository = remotePublisherRepository;
            _setupDataProvider = setupDataProvider;

            // The registered handler is chosen by overload resolution on the event type, so each
            // registration routes to the ApplyEvent overload taking that type.
            Dispatcher.Register<GameDetailsUpdatedEvent>(this, ApplyEvent);
            Dispatcher.Register<MatchStartedEvent>(this, ApplyEvent);
            Dispatcher.Register<SetupConfirmedEvent>(this, ApplyEvent);

            // The class subscribes to its own events here, in the constructor, so its handlers run
            // before any handler added later. A multicast delegate calls its handlers in the order
            // they were added, so Enable or Disable runs first.
            RemoteDataStorePublishStarted += OnRemoteDataStorePublishStarted;
            RemoteDataStorePublishStopped += OnRemoteDataStorePublishStopped;
            PublishStarted += OnPublishStarted;
            PublishStopped += OnPublishStopped;
            HeartbeatPublishStarted += OnHeartbeatPublishStarted;
            HeartbeatPublishStopped += OnHeartbeatPublishStopped;
        }

        /// <summary>
        /// Allows a connection in two cases. The first is that the start time has been reached and
        /// setup is complete. The second is that a match-started event has already arrived,
        /// whatever the time. Example: setup is confirmed but the start time is still in the
        /// future, so the first case is false; once MatchStartedEvent sets IsGameStarted, the
        /// result becomes true.
        /// </summary>
        protected override bool AllowToConnect(FeedType feed, ConnectionType connectionType, ConnectionStateValue value)
        {
            return (value.IsTimeForConnectionStart(feed, connectionType, TimeProvider.GetUtcNow().UtcDateTime) && value.IsGameSetupCompleted) // start game once the match time is reached
                || value.IsGameStarted // start game if already started event was received
                ;
        }

        /// <summary>
        /// Allows scheduling only while the start time is still ahead and setup is complete, so
        /// there is a wait to schedule. Once the time is reached this returns false, while
        /// AllowToConnect's first case holds for the same state. Without completed setup, this
        /// returns false whatever the time.
        /// </summary>
        protected override bool AllowToSchedule(FeedType feed, ConnectionType connectionType, ConnectionStateValue value)
        {
            return !value.IsTimeForConnectionStart(feed, connectionType, TimeProvider.GetUtcNow().UtcDateTime) // start scheduler to check the time connect feed to game once the match time is reached
                && value.IsGameSetupCompleted
                ;
        }

        #region Update State

        /// <summary>
        /// Marks the game as started before the early return, so the flag is recorded even in
        /// post-game edit or re-streaming, where only the scheduling is skipped.
        /// </summary>
        private void ApplyEvent(MatchStartedEvent @event)
        {
            // The aggregated value is fetched or created by fixture id, so events for a fixture
            // not seen before still produce state.
            var state = GetOrCreateAggregatedValue(@event.FixtureId);
            state.IsGameStarted = true;

            if (state.IsPostGameEdit || state.IsReStreaming)
            {
                return;
            }

            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataPublisher);
            StartPublishScheduler(@event.FixtureId, FeedType.Heartbeat);
        }

        private void ApplyEvent(GameDetailsUpdatedEvent @event)
        {
            var state = GetOrCreateAggregatedValue(@event.FixtureId);

            // The scheduled start is copied into the state before the mode check. This means a
            // later scheduling attempt, such as StartAllPublishSchedulers, sees the updated time
            // even when this event did not schedule anything.
            state.GameStartTimeUtc = @event.GameDetails.ScheduledOn;

            if (state.IsPostGameEdit || state.IsReStreaming)
            {
                return;
            }

            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataPublisher);
            StartPublishScheduler(@event.FixtureId, FeedType.Heartbeat);
        }

        private void ApplyEvent(SetupConfirmedEvent @event)
        {
            var state = GetOrCreateAggregatedValue(@event.FixtureId);
            // Setup completion is one of the conditions both AllowToConnect and AllowToSchedule
            // require when the game has not started yet.
            state.IsGameSetupCompleted = true;

            if (state.IsPostGameEdit || state.IsReStreaming)
            {
                return;
            }

            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(@event.FixtureId, FeedType.RemoteDataPublisher);
            StartPublishScheduler(@event.FixtureId, FeedType.Heartbeat);
        }

        #endregion

        #region Connection

        /// <summary>
        /// The setup lookup happens before the switch, so it runs for every feed, including the
        /// remote data store, which does not use the sport id. The sport id is captured in the
        /// lambdas when the scheduler is set up, not read again when the callback runs. A FeedType
        /// outside the three known values throws ArgumentOutOfRangeException.
        /// </summary>
        public override void StartPublishScheduler(string fixtureId, FeedType publishType)
        {
            var gameSetup = _setupDataProvider.Get(fixtureId);
            var sportId = gameSetup.GetSportId();

            switch (publishType)
            {
                case FeedType.RemoteDataStore:
                    Schedule(fixtureId, publishType, ConnectionType.Publisher, () => RaiseRemoteDataStorePublishStarted(fixtureId));
                    break;
                case FeedType.RemoteDataPublisher:
                    Schedule(fixtureId, publishType, ConnectionType.Publisher, () => RaisePublishStarted(fixtureId, sportId));
                    break;
                case FeedType.Heartbeat:
                    Schedule(fixtureId, publishType, ConnectionType.Publisher, () => RaiseHeartbeatStarted(fixtureId, sportId));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
            }
        }

        /// <summary>
        /// Mirrors StartPublishScheduler feed by feed, and each stop callback raises the matching
        /// Stopped event. An unknown FeedType throws in the same way.
        /// </summary>
        public override void StopPublish(string fixtureId, FeedType publishType)
        {
            switch (publishType)
            {
                case FeedType.RemoteDataStore:
                    // Stopping targets the Publisher connection type, the same one
                    // StartPublishScheduler schedules, so it cancels what was started there.
                    Stop(fixtureId, publishType, ConnectionType.Publisher, () => RaiseRemoteDataStorePublishStopped(fixtureId));
                    break;
                case FeedType.RemoteDataPublisher:
                    Stop(fixtureId, publishType, ConnectionType.Publisher, () => RaisePublishStopped(fixtureId));
                    break;
                case FeedType.Heartbeat:
                    Stop(fixtureId, publishType, ConnectionType.Publisher, () => RaiseHeartbeatStopped(fixtureId));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(publishType), publishType, null);
            }
        }

        /// <summary>
        /// A fixture with no local game gives a null GameKind, and the comparison then yields
        /// false. So only a stored game of kind Remote is publishable. The same value is passed to
        /// the callback and then announced through RaisePublishableStatusChanged.
        /// </summary>
        protected override void SetPublishable(string fixtureId, FeedType publishType, Action<bool> setPublishable)
        {
            var localGame = _localGamesRepository.Get(fixtureId);

            var isPublishable = localGame?.GameKind == GameKind.Remote;
            setPublishable.Invoke(isPublishable);

            RaisePublishableStatusChanged(fixtureId, publishType, isPublishable);
        }

        #region Subscription

        /// <summary>
        /// Subscriber scheduling is a no-op here, and the four subscriber methods below do nothing.
        /// </summary>
        public override void StartSubscriberScheduler(string fixtureId, FeedType feed)
        {
            // not supported
        }

        public override void StopSubscriber(string fixtureId, FeedType feed)
        {
            // not supported
        }

        public override void StartAllSubscribersSchedulers(string fixtureId)
        {
            // not supported
        }

        public override void StopAllSubscribers(string fixtureId)
        {
            // not supported
        }

        /// <summary>
        /// Always reports false, so no feed ever becomes subscribable for any fixture.
        /// </summary>
        protected override void SetSubscribable(string fixtureId, FeedType feed, Action<bool> setSubscribable)
        {
            setSubscribable.Invoke(false);
        }
        #endregion

        /// <summary>
        /// The property pattern also matches a null local game and returns false, so an unknown
        /// fixture counts as not in post-game edit. IsReStreaming and IsGameTakeover below follow
        /// the same rule.
        /// </summary>
        protected override bool IsPostGameEdit(string fixtureId)
        {
            var localGame = _localGamesRepository.Get(fixtureId);

            return localGame is { IsPostGameEdit: true };
        }

        protected override bool IsReStreaming(string fixtureId)
        {
            var localGame = _localGamesRepository.Get(fixtureId);

            return localGame is { IsReStreaming: true };
        }

        protected override bool IsGameTakeover(string fixtureId)
        {
            var localGame = _localGamesRepository.Get(fixtureId);

            return localGame is { IsGameTakeover: true };
        }

        /// <summary>
        /// Each handler maps its event to Enable or Disable for one feed, always with the Publisher
        /// connection type, which matches the connection type used in Schedule and Stop.
        /// </summary>
        private void OnRemoteDataStorePublishStarted(object sender, RemoteDataStorePublishStateEventArgs e)
        {
            Enable(e.FixtureId, FeedType.RemoteDataStore, ConnectionType.Publisher);
        }

        private void OnRemoteDataStorePublishStopped(object sender, RemoteDataStorePublishStateEventArgs e)
        {
            Disable(e.FixtureId, FeedType.RemoteDataStore, ConnectionType.Publisher);
        }

        private void OnPublishStarted(object? sender, PublishStartedEventArgs e)
        {
            Enable(e.FixtureId, FeedType.RemoteDataPublisher, ConnectionType.Publisher);
        }

        private void OnPublishStopped(object? sender, PublishStateEventArgs e)
        {
            Disable(e.FixtureId, FeedType.RemoteDataPublisher, ConnectionType.Publisher);
        }

        private void OnHeartbeatPublishStarted(object? sender, HeartbeatPublishStateEventArgs e)
        {
            Enable(e.FixtureId, FeedType.Heartbeat, ConnectionType.Publisher);
        }

        private void OnHeartbeatPublishStopped(object? sender, HeartbeatPublishStateEventArgs e)
        {
            Disable(e.FixtureId, FeedType.Heartbeat, ConnectionType.Publisher);
        }

        #endregion

        #region Start Stop
        /// <summary>
        /// Starts the three feeds in a fixed order: data store, publisher, then heartbeat. Each
        /// call repeats the setup lookup for the sport id.
        /// </summary>
        public override void StartAllPublishSchedulers(string fixtureId)
        {
            StartPublishScheduler(fixtureId, FeedType.RemoteDataStore);
            StartPublishScheduler(fixtureId, FeedType.RemoteDataPublisher);
            StartPublishScheduler(fixtureId, FeedType.Heartbeat);
        }

        /// <summary>
        /// Stops all three feeds in the same order they are started.
        /// </summary>
        public override void StopAllPublishes(string fixtureId)
        {
            StopPublish(fixtureId, FeedType.RemoteDataStore);
            StopPublish(fixtureId, FeedType.RemoteDataPublisher);
            StopPublish(fixtureId, FeedType.Heartbeat);
        }
        #endregion

        #region Raise Event Handler
        /// <summary>
        /// The try block wraps the whole invocation, so an exception from any subscriber is logged
        /// and not thrown back to the scheduler callback. This includes the class's own Enable
        /// handler. A handler that throws stops the handlers after it from running for that raise.
        /// </summary>
        private void RaiseRemoteDataStorePublishStarted(string fixtureId)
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

        private void RaiseRemoteDataStorePublishStopped(string fixtureId)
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

        private void RaisePublishStarted(string fixtureId, int sportId)
        {
            try
            {
                // When the repository holds no record for the fixture, the null-conditional
                // accesses pass null for both sequence numbers. An existing record lets the
                // publisher receive the last event and message numbers it published.
                var lastPublishedEvent = _remotePublisherRepository.Get(fixtureId);

                PublishStarted?.Invoke(this, new PublishStartedEventArgs(fixtureId, sportId, lastPublishedEvent?.LastPublishedEventSequenceNo, lastPublishedEvent?.LastPublishedMessageSequenceNo));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(PublishStarted));
            }
        }

        /// <summary>
        /// Stop events carry only the fixture id, so no setup or repository lookup is needed to
        /// raise them.
        /// </summary>
        private void RaisePublishStopped(string fixtureId)
        {
            try
            {
                PublishStopped?.Invoke(this, new PublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(PublishStopped));
            }
        }

        /// <summary>
        /// The sport id comes from the value captured when StartPublishScheduler set up the
        /// schedule.
        /// </summary>
        private void RaiseHeartbeatStarted(string fixtureId, int sportId)
        {
            try
            {
                HeartbeatPublishStarted?.Invoke(this, new HeartbeatPublishStateEventArgs(fixtureId, sportId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(HeartbeatPublishStarted));
            }
        }

        private void RaiseHeartbeatStopped(string fixtureId)
        {
            try
            {
                HeartbeatPublishStopped?.Invoke(this, new HeartbeatPublishStateEventArgs(fixtureId));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(HeartbeatPublishStopped));
            }
        }
        #endregion
    }
}
