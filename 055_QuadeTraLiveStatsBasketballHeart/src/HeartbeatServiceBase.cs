/*
 * Decides, per fixture, when the heartbeat source pulses, based on each fixture's aggregated
 * HeartbeatValue. A game-details update either starts the pulse at once or schedules it for the
 * game start time minus a lead time. A match start starts the pulse immediately, and a match
 * completion cancels any schedule and stops the pulse. Starting needs a GameId and
 * IsGameLockedByThisMachine returning true; if the game is not locked here, a 30-second retry is
 * scheduled. The scheduler dictionary and the set of pulsing fixtures are changed only under
 * _sync, including inside timer callbacks. While a value is rebootstrapping, the handlers only
 * record state, and AfterRebootstrap acts on the rebuilt value.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.HeartBeat;
using QuadeTra.LiveStats.Beats.Client;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Heartbeat
{
    public abstract class HeartbeatServiceBase :
        ReadModelAggregatorBase<Basketball.HeartBeat.HeartbeatValue>,
        IHeartbeatService
    {
        private readonly IHeartbeatSource _heartbeatSource;
        private readonly TimeSpan _connectionBeforeGameStartTime;
        /// <summary>
        /// Pending delayed starts, keyed by fixture id; each fixture has at most one.
        /// </summary>
        private readonly Dictionary<string, IHeartbeatScheduler> _heartbeatSchedulers = new Dictionary<string, IHeartbeatScheduler>();
        /// <summary>
        /// Fixtures whose pulse is running, keyed by fixture id, although the pulse itself is keyed
        /// by the game id string.
        /// </summary>
        private readonly HashSet<string> _heartbeatFixtures = new HashSet<string>();
        private readonly object _sync = new object();

        protected HeartbeatServiceBase(IEventStreamSubscriber eventStreamSubscriber, IHeartbeatSource heartbeatSource, TimeSpan connectionBeforeGameStartTime) : base(eventStreamSubscriber)
        {
            _heartbeatSource = heartbeatSource;
            _connectionBeforeGameStartTime = connectionBeforeGameStartTime;
        }

        /// <summary>
        /// The fields are updated even during rebootstrap so that AfterRebootstrap sees the latest
        /// start time and game id.
        /// </summary>
        protected void OnGameDetailsUpdated(HeartbeatValue value, DateTime? gameStartTimeUtc, int? gameId)
        {
            value.GameStartTimeUtc = gameStartTimeUtc;
            value.GameId = gameId;
            if (value.IsRebootstrapping)
            {
                return;
            }

            lock (_sync)
            {
                StartScheduler(value);
            }
        }

        /// <summary>
        /// Picks one of three outcomes from the time left before the game starts. Within the lead
        /// time, or already past the start, the pulse starts now. More than one day away, nothing
        /// happens. Otherwise the start is scheduled for the lead time before the game. For
        /// example, with a 15-minute lead and 2 hours to go, the start fires after 105 minutes.
        /// </summary>
        private void StartScheduler(HeartbeatValue value)
        {
            if(!value.GameId.HasValue)
            {
                Logger.Info("GameId has no value when starting heart beat. Ignoring. Fixture Id " + value.FixtureId);
                return;
            }

            var timeToGameStart = value.GetTimeToGameStart();
            if (!timeToGameStart.HasValue)
            {
                Logger.Notice("Game Start time was not present. Not starting scheduled scheduler. Fixture Id " + value.FixtureId);
                return;
            }

            // A negative time, meaning the start is already past, also falls into this branch and
            // starts the pulse at once.
            if (timeToGameStart <= _connectionBeforeGameStartTime)
            {
                Logger.Info($"Starting heartbeat based on scheduled date because there is less than {_connectionBeforeGameStartTime.TotalMinutes} minutes remaining. Fixture Id {value.FixtureId}");
                StartHeartbeat(value.FixtureId, value.GameId);
                return;
            }

            if (timeToGameStart > 1.Days())
            {
                Logger.Info("More than 1 day to the start of the match. Not starting scheduler. Fixture Id " + value.FixtureId);
                return;
            }

            var startAfterTime = timeToGameStart.Value - _connectionBeforeGameStartTime;
            // Any existing scheduler is removed first, because Dictionary.Add throws on a
            // duplicate fixture key.
            StopScheduler(value.FixtureId);
            Logger.Info($"Adding scheduler to start heartbeat after {startAfterTime.TotalMinutes} minutes. FixtureId {value.FixtureId}");
            // The callback takes _sync and rechecks IsFinalized, so a completion that arrives
            // before the timer fires prevents the start. The entry stays in the dictionary until
            // StopScheduler removes it.
            _heartbeatSchedulers.Add(value.FixtureId, new HeartbeatScheduler(() => { lock (_sync) { if (!value.IsFinalized) { StartHeartbeat(value.FixtureId, value.GameId); } } }, startAfterTime));
        }

        /// <summary>
        /// Retry path that schedules a start after a fixed delay, without the one-day or lead-time
        /// checks. Each failed lock check schedules another attempt, which repeats until the lock
        /// is held, the match is finalized or the scheduler is cancelled.
        /// </summary>
        private void StartScheduler(HeartbeatValue value, TimeSpan startAfterTime)
        {
            if (!value.GameId.HasValue)
            {
                Logger.Info("GameId has no value when starting heart beat. Ignoring. Fixture Id " + value.FixtureId);
                return;
            }

            StopScheduler(value.FixtureId);
            Logger.Info($"Adding scheduler to start heartbeat after {startAfterTime.TotalMinutes} minutes. FixtureId {value.FixtureId}");
            _heartbeatSchedulers.Add(value.FixtureId, new HeartbeatScheduler(() => { lock (_sync) { if (!value.IsFinalized) { StartHeartbeat(value.FixtureId, value.GameId); } } }, startAfterTime));
        }

        protected void OnMatchStarted(HeartbeatValue value)
        {
            // IsStarted is recorded before the rebootstrap check so that AfterRebootstrap can
            // resume the pulse.
            value.IsStarted = true;
            if (value.IsRebootstrapping)
            {
                return;
            }

            lock (_sync)
            {
                StartHeartbeat(value.FixtureId, value.GameId);
            }
        }

        protected void OnMatchCompleted(HeartbeatValue value)
        {
            // IsFinalized is set here as well as being checked by pending scheduler callbacks,
            // which then skip their start.
            value.IsFinalized = true;
            if (value.IsRebootstrapping)
            {
                return;
            }

            lock (_sync)
            {
                StopScheduler(value.FixtureId);
                StopHeartbeat(value.FixtureId, value.GameId, isDisposing: false);
            }
        }

        /// <summary>
        /// A missing scheduler is logged and ignored, so calling this repeatedly or without a
        /// schedule is harmless. Cancel stops the pending start from running.
        /// </summary>
        private void StopScheduler(string fixtureId)
        {
            if (!_heartbeatSchedulers.TryGetValue(fixtureId, out var scheduler))
            {
                Logger.Notice("Could not stop scheduler because the scheduler was not found. Fixture Id " + fixtureId);
                return;
            }

            Logger.Info("Stopping heartbeat scheduler for Fixture Id " + fixtureId);
            scheduler.Cancel();
            _heartbeatSchedulers.Remove(fixtureId);
        }

        private void StartHeartbeat(string fixtureId, int? gameId)
        {
            // Makes the start idempotent per fixture: a second start for an already pulsing
            // fixture only logs.
            if (_heartbeatFixtures.Contains(fixtureId))
            {
                Logger.Notice("Attempted to start already started heart beat fixture. Fixture Id " + fixtureId);
                return;
            }

            if (!gameId.HasValue)
            {
                Logger.Info("GameId has no value when starting heart beat. Ignoring. Fixture Id " + fixtureId);
                return;
            }

            var isGameLockedByThisMachine = IsGameLockedByThisMachine(fixtureId);
            if (!isGameLockedByThisMachine)
            {
                Logger.Info("Cannot start heartbeat pulse for fixture " + fixtureId + " as game not locked with this machine.");
                // The pulse is not started, and a retry in 30 seconds checks the lock again.
                StartScheduler((GetOrCreateAggregatedValue(fixtureId)), 30.Seconds());
                return;
            }
            
            Logger.Info("Starting heart beat service for Fixture Id " + fixtureId);
            // The pulse is identified by the game id as a string, for example GameId 1234 becomes
            // "1234".
            _heartbeatSource.StartPulse(gameId.Value.ToString());
            _heartbeatFixtures.Add(fixtureId);
        }

        protected abstract bool IsGameLockedByThisMachine(string fixtureId);

        public void StopHeartbeat(string fixtureId)
        {
            lock (_sync)
            {
                // A fixture with no GameId, such as a value created fresh here, logs and returns
                // in the private overload.
                var value = GetOrCreateAggregatedValue(fixtureId);
                StopHeartbeat(value.FixtureId, value.GameId, isDisposing: false);
            }
        }

        private void StopHeartbeat(string fixtureId, int? gameId, bool isDisposing)
        {
            if (!gameId.HasValue)
            {
                Logger.Info("GameId has no value when stopping heart beat. Ignoring. Fixture Id " + fixtureId);
                return;
            }

            if (!_heartbeatFixtures.Contains(fixtureId))
            {
                Logger.Notice("Attempted to stop not started heart beat fixture. Fixture Id " + fixtureId);
                return;
            }

            Logger.Info("Stopping heart beat service for Fixture Id " + fixtureId);
            // This blocks until the async stop completes, while still holding _sync.
            _heartbeatSource.StopPulseAsync(gameId.Value.ToString()).GetAwaiter().GetResult();
            // During Dispose the set is being enumerated, and removing from it there would throw,
            // so Dispose clears it afterwards instead.
            if (!isDisposing)
            {
                _heartbeatFixtures.Remove(fixtureId);
            }
        }

        protected override HeartbeatValue CreateAggregatedValue(string fixtureId) => new HeartbeatValue(fixtureId);

        /// <summary>
        /// Rebuilds the fixture's runtime state from the replayed value. The three checks are
        /// independent: a value that is started but not finalized gets its pulse, a finalized value
        /// has its schedule and pulse stopped, and a value that has not started goes through the
        /// normal start-time scheduling.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, HeartbeatValue aggregatedValue)
        { 
            lock (_sync)
            {
                if (aggregatedValue.IsStarted && !aggregatedValue.IsFinalized)
                {
                    Logger.Info("Starting heart beat after rebootstrap for Fixture Id " + fixtureId);
                    StartHeartbeat(fixtureId, aggregatedValue.GameId);
                }

                if (aggregatedValue.IsFinalized)
                {
                    StopScheduler(fixtureId);
                    StopHeartbeat(fixtureId, aggregatedValue.GameId, isDisposing: false);
                }

                if (!aggregatedValue.IsStarted)
                {
                    StartScheduler(aggregatedValue);
                }
            }
        }

        /// <summary>
        /// Stops every running pulse, then cancels every pending scheduler. Both collections are
        /// cleared, so later events for these fixtures start from an empty state.
        /// </summary>
        public void Dispose()
        {
            lock (_sync)
            {
                foreach (var fixtureId in _heartbeatFixtures)
                {
                    var value = GetOrCreateAggregatedValue(fixtureId);
                    StopHeartbeat(value.FixtureId, value.GameId, isDisposing: true);
                }
                _heartbeatFixtures.Clear();

                foreach (var fixtureHeartbeatScheduler in _heartbeatSchedulers)
                {
                    fixtureHeartbeatScheduler.Value.Cancel();
                }
                _heartbeatSchedulers.Clear();
            }
        }
    }
}
