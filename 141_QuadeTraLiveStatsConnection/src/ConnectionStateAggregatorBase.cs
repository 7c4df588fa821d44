/*
 * Tracks, per fixture, the publisher and subscriber connection state of every feed, and decides
 * whether each connection should start now, start later or not start. Derived classes implement
 * the public start and stop entry points and call Schedule or Stop with a callback that does the
 * actual connecting. Schedule runs a fixed chain of gates and then either calls the callback at
 * once, or registers an IActionScheduler keyed by fixture, feed and connection type. Enable and
 * Disable cancel that pending scheduler before changing the state. After a rebootstrap, every
 * scheduler is started again unless the fixture is a post-game edit or a restream.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Connection.Interfaces;
using QuadeTra.LiveStats.Connection.Schedulers;
using QuadeTra.LiveStats.Connection.Settings;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Models;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Connection
{
    public abstract class ConnectionStateAggregatorBase : Aggregation.V2.ReadModelAggregatorBase<ConnectionStateValue>, IDisposable, Interfaces.IPublishStateHandler, Interfaces.ISubscriberStateHandler
    {
        /// <summary>
        /// Only Enable and Disable take this lock. Schedule, Stop and the scheduler map do not use
        /// it.
        /// </summary>
        private readonly object _lockObj = new();
        private readonly IOptions<ConnectionSettings> _options;
        private readonly IActionSchedulerFactory _actionSchedulerFactory;
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// At most one pending scheduler exists per fixture, feed and connection type. TryAdd does
        /// not replace an existing entry, so an entry must be cancelled and removed before a new
        /// one can be stored.
        /// </summary>
        private readonly ConcurrentDictionary<(string, FeedType, ConnectionType), IActionScheduler> _schedulers = new();

        protected override bool RecreateAggregatedValueOnBootstrap => true;

        protected ConnectionStateAggregatorBase(
            Aggregation.V2.IEventStreamSubscriber eventStreamSubscriber,
            IActionSchedulerFactory actionSchedulerFactory,
            IAuthenticationService authenticationService,
            IOptions<ConnectionSettings> options,
            int invocationPriority = 0)
            : base(eventStreamSubscriber, invocationPriority)
        {
            _actionSchedulerFactory = actionSchedulerFactory;
            _authenticationService = authenticationService;
            _options = options;
        }

        /// <summary>
        /// Allow to connect if it is time for the connection to start or the game is started.
        /// </summary>
        /// <param name="feed">Feed</param>
        /// <param name="connection">Connection</param>
        /// <param name="value">Value</param>
        /// <returns>Bool</returns>
        protected virtual bool AllowToConnect(FeedType feed, ConnectionType connection, ConnectionStateValue value)
        {
            // The game-started flag lets a connection start even when the lead-time window check
            // fails. Schedule has already returned earlier when the game start time is unknown.
            return value.IsTimeForConnectionStart(feed, connection) || value.IsGameStarted;
        }

        /// <summary>
        /// Allow to schedule connections only if it is too early to start.
        /// </summary>
        /// <param name="feed">Feed</param>
        /// <param name="connection">Connection</param>
        /// <param name="value">Value</param>
        /// <returns>Bool</returns>
        protected virtual bool AllowToSchedule(FeedType feed, ConnectionType connection, ConnectionStateValue value)
        {
            // Schedule checks AllowToConnect first, so with the default rules this is only reached
            // when the game has not started and the window is still in the future.
            return !value.IsTimeForConnectionStart(feed, connection);
        }

        /// <summary>
        /// Decides whether a connection is not to be started because it should be stopped. Never by default.
        /// </summary>
        /// <param name="feed">Feed</param>
        /// <param name="connection">Connection</param>
        /// <param name="value">Value</param>
        /// <returns>Bool</returns>
        protected virtual bool AllowToStop(FeedType feed, ConnectionType connection, ConnectionStateValue value)
        {
            return false;
        }


        public abstract void StartPublishScheduler(string fixtureId, FeedType feed);
        public abstract void StopPublish(string fixtureId, FeedType feed);
        public abstract void StartAllPublishSchedulers(string fixtureId);
        public abstract void StopAllPublishes(string fixtureId);

        public IConnectionState GetPublishState(string fixtureId, FeedType feed) =>
            GetOrCreateAggregatedValue(fixtureId).GetState(feed, ConnectionType.Publisher);

        /// <summary>
        /// The derived class receives a callback that writes the publisher coverage flag into the
        /// fixture's value. CreateAggregatedValue passes one such callback for every feed type.
        /// </summary>
        protected abstract void SetPublishable(string fixtureId, FeedType feed, Action<bool> setPublishable);

        public event EventHandler<ConnectionErrorEventArgs>? PublishErrorOccurred;

        public event EventHandler<CoverageStatusEventArgs>? PublishableStatusChanged;

        public abstract void StartSubscriberScheduler(string fixtureId, FeedType feed);
        public abstract void StopSubscriber(string fixtureId, FeedType feed);
        public abstract void StartAllSubscribersSchedulers(string fixtureId);
        public abstract void StopAllSubscribers(string fixtureId);

        public IConnectionState GetSubscriberState(string fixtureId, FeedType feed) =>
            GetOrCreateAggregatedValue(fixtureId).GetState(feed, ConnectionType.Subscriber);

        /// <summary>
        /// Subscriber counterpart of SetPublishable. Its callback writes the subscriber coverage
        /// flag.
        /// </summary>
        protected abstract void SetSubscribable(string fixtureId, FeedType feed, Action<bool> setSubscribable);

        protected abstract bool IsPostGameEdit(string fixtureId);

        protected abstract bool IsReStreaming(string fixtureId);

        protected abstract bool IsGameTakeover(string fixtureId);

        public event EventHandler<ConnectionErrorEventArgs>? SubscriberErrorOccurred;

        public event EventHandler<CoverageStatusEventArgs>? SubscribableStatusChanged;

        /// <summary>
        /// Any pending scheduled start for this key is cancelled first, so a delayed start cannot
        /// fire after the connection has been marked enabled here.
        /// </summary>
        protected void Enable(string fixtureId, FeedType feed, ConnectionType connection)
        {
            CancelScheduler(fixtureId, feed, connection);

            lock (_lockObj)
            {
                GetOrCreateAggregatedValue(fixtureId).Enable(feed, connection);
                Logger.Info("[{0}]: {1} {2} connection enabled.", fixtureId, connection, feed);
            }
        }

        /// <summary>
        /// The pending scheduler is cancelled here as well, so a disabled connection is not
        /// restarted later by an old scheduled start.
        /// </summary>
        protected void Disable(string fixtureId, FeedType feed, ConnectionType connection)
        {
            CancelScheduler(fixtureId, feed, connection);

            lock (_lockObj)
            {
                GetOrCreateAggregatedValue(fixtureId).Disable(feed, connection);
                Logger.Info("[{0}]: {1} {2} connection disabled.", fixtureId, connection, feed);
            }
        }

        /// <summary>
        /// The gates run in this order: rebootstrap or unknown start time, service switch,
        /// coverage, already enabled, stop rule, then the connect or schedule decision. Each failed
        /// gate apart from the first logs its reason and returns.
        /// </summary>
        protected virtual void Schedule(string fixtureId, FeedType feed, ConnectionType connection, Action startConnection)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            var state = aggregatedValue.GetState(feed, connection);
            var timeToGameStart = aggregatedValue.GetTimeToGameStart();
            
            // Returns without logging. AfterRebootstrap calls the start entry points again once
            // rebootstrapping is over.
            if (aggregatedValue.IsRebootstrapping || timeToGameStart is null)
                return;

            if (!IsServiceEnabled(feed, connection))
            {
                Logger.Info("[{0}]: Not starting {1} {2} connection - service disabled", fixtureId, connection, feed);
                return;
            }

            if (!state.IsCovered)
            {
                Logger.Info("[{0}]: Not starting {1} {2} connection - not covered.", fixtureId, connection, feed);
                return;
            }

            if (state.IsEnabled)
            {
                Logger.Info("[{0}]: Not starting {1} {2} connection - enabled.", fixtureId, connection, feed);
                return;
            }

            // Any older pending start for the same key is dropped here, so the TryAdd calls below
            // store a fresh scheduler instead of silently keeping the old one.
            CancelScheduler(fixtureId, feed, connection);

            if (AllowToStop(feed, connection, aggregatedValue))
            {
                Logger.Info("[{0}]: Not starting {1} {2} connection - allowing to stop.", fixtureId, connection, feed);
                return;
            }

            if (AllowToConnect(feed, connection, aggregatedValue))
            {
                Logger.Info("[{0}]: Ready {1} {2} connection - allowing to connect.", fixtureId, connection, feed);
                // When authenticated, the callback runs synchronously on the caller's thread and
                // nothing is stored.
                if (IsAuthenticated())
                {
                    Logger.Info("[{0}]: Starting {1} {2} connection.", fixtureId, connection, feed);
                    startConnection();
                    return;
                }

                Logger.Info("[{0}]: Scheduling {1} {2} connection after is authentication.", fixtureId, connection, feed);

                // This scheduler has no initial delay and no timeout. It checks IsAuthenticated,
                // rechecks it every 30 seconds until it is true, and then runs the callback once.
                _schedulers.TryAdd(
                    (fixtureId, feed, connection),
                    _actionSchedulerFactory.Create(
                        action: startConnection,
                        condition: IsAuthenticated,
                        timeout: null));
                return;
            }

            if (AllowToSchedule(feed, connection, aggregatedValue))
            {
                Logger.Info("[{0}]: Ready {1} {2} connection - allowing to schedule.", fixtureId, connection, feed);
                
                // Example: the game starts in 3 hours and the feed's lead time is 1 hour, so the
                // scheduler waits 2 hours. A feed with no configured lead time has zero lead, so
                // the wait equals the full time to game start.
                var waitBeforeStart = timeToGameStart.Value - state.ConnectionTimeBeforeGameStart;

                // Beyond 14 days no scheduler is created at all. A later call to Schedule has to
                // try again once the start is closer.
                if (waitBeforeStart > TimeSpan.FromDays(14))
                {
                    Logger.Warn("[{0}]: Not starting {1} {2} connection - is more than 2 weeks in advance.", fixtureId, connection, feed);
                    return;
                }

                Logger.Info("[{0}]: Scheduling {1} {2} connection after {3} minutes.", fixtureId, connection, feed, waitBeforeStart.TotalMinutes);
                
                // After the delay, the scheduler still waits for authentication, polling every 30
                // seconds, before it calls the callback.
                _schedulers.TryAdd(
                    (fixtureId, feed, connection),
                    _actionSchedulerFactory.Create(
                        action: startConnection,
                        initAfter: waitBeforeStart,
                        condition: IsAuthenticated,
                        timeout: null));
            }
        }

        /// <summary>
        /// Unlike Schedule, this checks neither the enabled flag nor the game start time, and it
        /// does not cancel a pending scheduler. The stop callback runs whenever the service is
        /// switched on and the feed is covered.
        /// </summary>
        protected virtual void Stop(string fixtureId, FeedType feed, ConnectionType connection, Action stopConnection)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            var state = value.GetState(feed, connection);

            if (value.IsRebootstrapping)
                return;

            if (!IsServiceEnabled(feed, connection))
            {
                Logger.Info("[{0}]: Not stopping {1} {2} connection - service disabled", fixtureId, connection, feed);
                return;
            }

            if (!state.IsCovered)
            {
                Logger.Info("[{0}]: Not stopping {1} {2} connection - not covered.", fixtureId, connection, feed);
                return;
            }

            Logger.Info("[{0}]: Stopping {1} {2} connection. Current 'Enabled' status - {3}", fixtureId, connection, feed, state.IsEnabled);

            stopConnection();
        }

        /// <summary>
        /// Does nothing if no scheduler is stored for the key. Otherwise it cancels the scheduler
        /// and removes it, so a later TryAdd can store a new one.
        /// </summary>
        protected void CancelScheduler(string fixtureId, FeedType feed, ConnectionType connection)
        {
            var key = (fixtureId, feed, connection);

            if (_schedulers.TryGetValue(key, out var scheduler))
            {
                scheduler.Cancel();
                _schedulers.TryRemove(key, out _);
            }
        }

        /// <summary>
        /// Handler exceptions are logged and not rethrown, so the caller of a Raise method never
        /// sees them. Handlers after the one that threw are not invoked, because a multicast
        /// delegate invocation stops at the first exception.
        /// </summary>
        protected void RaisePublishErrorOccurred(string fixtureId, FeedType feed, string message)
        {
            try
            {
                PublishErrorOccurred?.Invoke(this, new ConnectionErrorEventArgs(fixtureId, feed, message));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(PublishErrorOccurred));
            }

        }

        protected void RaisePublishableStatusChanged(string fixtureId, FeedType feed, bool isCovered)
        {
            try
            {
                PublishableStatusChanged?.Invoke(this, new CoverageStatusEventArgs(fixtureId, feed, isCovered));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(PublishableStatusChanged));
            }
        }

        protected void RaiseSubscriberErrorOccurred(string fixtureId, FeedType feed, string message)
        {
            try
            {
                SubscriberErrorOccurred?.Invoke(this, new ConnectionErrorEventArgs(fixtureId, feed, message));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(SubscriberErrorOccurred));
            }

        }

        protected void RaiseSubscribableStatusChanged(string fixtureId, FeedType feed, bool isCovered)
        {
            try
            {
                SubscribableStatusChanged?.Invoke(this, new CoverageStatusEventArgs(fixtureId, feed, isCovered));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error handling {0}", nameof(SubscribableStatusChanged));
            }
        }

        /// <summary>
        /// Post-game edits and restreams get no automatic restart. Every other fixture restarts all
        /// publisher schedulers and then all subscriber schedulers.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ConnectionStateValue aggregatedValue)
        {
            if (aggregatedValue.IsPostGameEdit || aggregatedValue.IsReStreaming)
                return;

            Logger.Debug("[{0}]: Starting all publishes after rebootstrap.", fixtureId);

            StartAllPublishSchedulers(fixtureId);

            Logger.Debug("[{0}]: Starting all subscribers after rebootstrap.", fixtureId);

            StartAllSubscribersSchedulers(fixtureId);
        }

        /// <summary>
        /// The derived-class flags are read once, and the value is built with the configured lead
        /// times. Then, for each feed type, the derived class receives callbacks that write
        /// publisher and subscriber coverage into this same instance whenever they are invoked.
        /// </summary>
        protected override ConnectionStateValue CreateAggregatedValue(string fixtureId)
        {
            var isPostGameEdit = IsPostGameEdit(fixtureId);
            var isReStreaming = IsReStreaming(fixtureId);
            var isGameTakeover = IsGameTakeover(fixtureId);
            
            var value = new ConnectionStateValue(
                fixtureId,
                _options.Value.PublishTimesBeforeGameStart,
                _options.Value.SubscribeTimesBeforeGameStart,
                isPostGameEdit,
                isReStreaming,
                isGameTakeover);

            // Iterates every defined FeedType, the same set the ConnectionStateValue constructor
            // fills, so no coverage callback can target a missing entry.
            foreach (var type in Enum.GetValues(typeof(FeedType)).Cast<FeedType>())
            {
                SetPublishable(fixtureId, type, isPublishable => value.SetIsCovered(type, isPublishable, ConnectionType.Publisher));
                SetSubscribable(fixtureId, type, isSubscribable => value.SetIsCovered(type, isSubscribable, ConnectionType.Subscriber));
            }

            return value;
        }

        private bool IsAuthenticated() => _authenticationService.IsAuthenticated();

        /// <summary>
        /// A feed that is missing from the relevant settings map leaves the out variable at false,
        /// so that service counts as disabled.
        /// </summary>
        private bool IsServiceEnabled(FeedType feed, ConnectionType connection)
        {
            if (connection == ConnectionType.Publisher)
            {
                _options.Value.ArePublishServicesEnabled.TryGetValue(feed, out var isPublishServiceEnabled);
                return isPublishServiceEnabled;
            }

            _options.Value.AreSubscriberServicesEnabled.TryGetValue(feed, out var isSubscriberServiceEnabled);
            return isSubscriberServiceEnabled;
        }

        /// <summary>
        /// Cancels every pending scheduler and empties the map. A start callback already running on
        /// a scheduler's task is not interrupted by this.
        /// </summary>
        public void Dispose()
        {
            foreach (var scheduler in _schedulers)
                scheduler.Value.Cancel();

            _schedulers.Clear();
            
        }
    }
}
