/*
 * Compares, for each fixture, the score calculated locally from game events with the score read
 * from an external scoreboard device, and raises per-team mismatch events and score-status
 * commands from that comparison. Domain events come through Dispatcher and update a per-fixture
 * ScoreAggregatedValue under a lock on that value; scoring events ask ScoreService for the current
 * score again instead of applying a delta. Scoreboard readings set the feed score, raise
 * ScoreUpdated and then compare. While the reader is connected, an IntervalAction polls the active
 * fixture to raise mismatch-started events and to send an Unreliable status command once a
 * difference has lasted long enough; matching scores raise stopped events and send Reliable.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Synchronization.Time;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface
{
    /// <summary>
    /// Serves IScoreboardInterfaceScoreProvider through GetScoreFromFeed and pushes feed changes
    /// through ScoreUpdated.
    /// </summary>
    public class ScoreAggregator : ReadModelAggregator<ScoreAggregatedValue>, IScoreboardInterfaceScoreProvider
    {
        private readonly ScoreService _scoreService;
        private readonly IActiveFixtureProvider _activeFixtureProvider;
        private readonly ICommandSender _commandSender;
        /// <summary>
        /// When false, the constructor registers no event handlers and never subscribes to the
        /// reader.
        /// </summary>
        private readonly bool _scoreFeedEnabled;
        /// <summary>
        /// Gates the background check and every mismatch comparison; the feed score and
        /// ScoreUpdated still work without it.
        /// </summary>
        private readonly bool _scoreMismatchNotificationsEnabled;
        /// <summary>
        /// How long a per-team difference must last before that team's Started event is raised; the
        /// comparison is strictly greater.
        /// </summary>
        private readonly TimeSpan _timeToRaiseScoreMismatch;
        /// <summary>
        /// How long the overall difference must last before an Unreliable status command is sent.
        /// </summary>
        private readonly TimeSpan _timeToChangeScoreStatusOnMismatch;
        /// <summary>
        /// Period between ScoreCheckAction runs.
        /// </summary>
        private readonly TimeSpan _refreshInterval;
        private readonly IEventBackwardsResolver _eventBackwardsResolver;
        /// <summary>
        /// Non-null only while the check is scheduled: created on Connected, cancelled and nulled
        /// on Disconnected.
        /// </summary>
        private IntervalAction _scoreCheckBackgroundAction;

        /// <summary>
        /// Raised only when a scoreboard reading differs from the stored feed score, and raised
        /// while the lock on the value is held.
        /// </summary>
        public event EventHandler<ScoreUpdatedEventArgs> ScoreUpdated;
        /// <summary>
        /// Each Started event fires at most once until the matching Stopped event, because the
        /// ScoreMismatchRaised flags on the value guard both.
        /// </summary>
        public event EventHandler<EventArgs> ScoresMismatchTeam1Started;
        public event EventHandler<EventArgs> ScoresMismatchTeam1Stopped;
        public event EventHandler<EventArgs> ScoresMismatchTeam2Started;
        public event EventHandler<EventArgs> ScoresMismatchTeam2Stopped;

        /// <summary>
        /// Builds the metric name for the timing around scoreboard message processing.
        /// </summary>
        private readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(ScoreAggregator), "-");

        public ScoreAggregator(IEventStreamSubscriber eventStreamSubscriber,
            ScoreService scoreService,
            IScoreboardInterfaceReader<BasketballScoreboardModel> scoreboardInterfaceReader,
            IActiveFixtureProvider activeFixtureProvider,
            ICommandSender commandSender,
            bool scoreFeedEnabled,
            bool scoreMismatchNotificationsEnabled,
            TimeSpan timeToRaiseScoreMismatch,
            TimeSpan timeToChangeScoreStatusOnMismatch,
            TimeSpan refreshInterval,
            IEventBackwardsResolver eventBackwardsResolver) : base(eventStreamSubscriber)
        {
            _scoreService = scoreService;
            _activeFixtureProvider = activeFixtureProvider;
            _commandSender = commandSender;
            _scoreFeedEnabled = scoreFeedEnabled;
            _scoreMismatchNotificationsEnabled = scoreMismatchNotificationsEnabled;
            _timeToRaiseScoreMismatch = timeToRaiseScoreMismatch;
            _timeToChangeScoreStatusOnMismatch = timeToChangeScoreStatusOnMismatch;
            _refreshInterval = refreshInterval;
            _eventBackwardsResolver = eventBackwardsResolver;

            // Returning here also skips the reader subscriptions below, so with the feed disabled
            // the background check is never started.
            if (!scoreFeedEnabled)
            {
                //Subscribing to feed is disabled
                return;
            }
            Dispatcher.Register<ScoreStatusChangedEventDto>(this, OnScoreStatusChanged);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamUpdated);
            // The older team info event is converted to the V2 shape before handling, so both
            // versions share one path.
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, OnTeamUpdated);
            Dispatcher.Register<ClockStartedEventDto>(this, OnClockStarted);
            Dispatcher.Register<ClockStoppedEventDto>(this, OnClockStopped);
            Dispatcher.Register<ClockAdjustedEventDto>(this, OnClockAdjusted);
            // Every registered, inserted, edited or removed scoring action only triggers a full
            // recalculation, so edits and removals need no special handling.
            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, OnScoreChanged);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, OnScoreChanged);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, OnScoreChanged);
            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, OnScoreChanged);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, OnScoreChanged);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, OnScoreChanged);
            Dispatcher.Register<GameActionRemovedEventDto>(this, OnScoreChanged);

            scoreboardInterfaceReader.ScoreboardUpdated += ScoreboardInterfaceReaderOnScoreboardUpdated;
            scoreboardInterfaceReader.ConnectionStatusChanged += ScoreboardInterfaceReaderOnConnectionStatusChanged;
        }

        /// <summary>
        /// The status stored here is what HandleScoreStatusChange and ChangeScoreStatusToReliable
        /// read to avoid sending a status the fixture already has.
        /// </summary>
        private void OnScoreStatusChanged(ScoreStatusChangedEventDto @event) =>
            OnDomainEvent(@event, value =>
            {
                value.ScoreStatus = @event.Status;
            });

        /// <summary>
        /// Runs on each IntervalAction tick and only ever looks at the active fixture.
        /// </summary>
        private void ScoreCheckAction()
        {
            string fixtureId = _activeFixtureProvider.FixtureId;
            // No active fixture means nothing to compare, so the tick does nothing.
            if (string.IsNullOrEmpty(fixtureId))
            {
                return;
            }
            ScoreAggregatedValue value = GetOrCreateAggregatedValue(fixtureId);

            // Locks the same object as the event handlers, so the flags and timestamps cannot
            // change while they are being checked.
            lock (value)
            {
                DateTime now = SynchronizedDateTime.GetUtcNow();

                // Example: a Team1 difference seen at 10:00:00 with a 5 s threshold raises Started
                // on the first tick after 10:00:05; later ticks skip it because the flag is now
                // set.
                if (value.Team1ScoreDifferenceOccurredAt != null && !value.ScoreMismatchRaisedTeam1)
                {
                    if (now - value.Team1ScoreDifferenceOccurredAt.Value > _timeToRaiseScoreMismatch)
                    {
                        InvokeScoreMismatchStarted(value, TeamIdDto.Team1);
                    }
                }
                if (value.Team2ScoreDifferenceOccurredAt != null && !value.ScoreMismatchRaisedTeam2)
                {
                    if (now - value.Team2ScoreDifferenceOccurredAt.Value > _timeToRaiseScoreMismatch)
                    {
                        InvokeScoreMismatchStarted(value, TeamIdDto.Team2);
                    }
                }

                // The per-team checks above run even when the overall difference timestamp is
                // null; only the status change needs it.
                if (value.ScoreDifferenceOccurredAt == null)
                {
                    return;
                }

                TimeSpan timeDiff = now - value.ScoreDifferenceOccurredAt.Value;

                HandleScoreStatusChange(value, timeDiff);
            }
        }

        /// <summary>
        /// Sends Unreliable once the overall difference has lasted longer than
        /// _timeToChangeScoreStatusOnMismatch; this class updates ScoreStatus only from
        /// ScoreStatusChangedEventDto, so the guard holds only after that event arrives.
        /// </summary>
        private void HandleScoreStatusChange(ScoreAggregatedValue value, TimeSpan timeDiff)
        {
            if (value.ScoreStatus == ScoreStatusDto.Unreliable)
            {
                return;
            }

            if (timeDiff > _timeToChangeScoreStatusOnMismatch)
            {
                // SendAndWait blocks the timer callback while the lock on the value is held.
                _commandSender.SendAndWait(new ChangeScoreStatusCommand
                {
                    Id = Guid.NewGuid(),
                    CorrelationId = Guid.NewGuid(),
                    FixtureId = value.FixtureId,
                    ScoreStatus = ScoreStatusDto.Unreliable,
                    ClockTime = new ClockTime(value.GetCalculatedRemainingTime(), SynchronizedDateTime.GetUtcNow()),
                });
            }
        }

        private void ScoreboardInterfaceReaderOnConnectionStatusChanged(object sender,
            ConnectionEventArgs e)
        {
            switch (e.ConnectionStatus)
            {
                // Stops the check before clearing the feed score, so a tick does not compare
                // against a feed score that is being cleared; the next connection starts from an
                // empty feed.
                case ConnectionStatus.Disconnected:
                    //Fixture may have changed since last connection so null the score
                    CancelScoreCheckBackgroundAction();
                    ClearFeedScore();
                    break;
                case ConnectionStatus.Connected:
                    // A repeated Connected keeps the running action, because
                    // StartScoreCheckBackgroundAction returns when one exists.
                    StartScoreCheckBackgroundAction();
                    break;
                // Connecting leaves the check as it is.
                case ConnectionStatus.Connecting:
                    break;
            }
        }

        /// <summary>
        /// Cancels the best-effort score mismatch background job.
        /// This is expected to run by design at all times when data is received from the scoreboard interface,
        /// so the job will be recurring.
        /// Stop the job when:
        /// 1. we lost connection with the scoreboard interface - there is nothing to check
        /// </summary>
        private void CancelScoreCheckBackgroundAction()
        {
            // With notifications disabled the action is never created, so there is nothing to
            // cancel.
            if (!_scoreMismatchNotificationsEnabled)
            {
                return;
            }
            _scoreCheckBackgroundAction?.Cancel();
            _scoreCheckBackgroundAction?.Dispose();
            // Nulling the field lets the next Connected create a fresh action.
            _scoreCheckBackgroundAction = null;
        }

        /// <summary>
        /// Starts the best-effort score mismatch background job.
        /// This is expected to run by design at all times when data is received from the scoreboard interface,
        /// so the job will be recurring.
        /// If it's still running, then let it run.
        /// It only gets restarted in response to the scoreboard interface connection coming up.
        /// Cancellation is handled by CancelScoreCheckBackgroundAction, which
        /// can be called by other functions such as in response to a loss of connectivity.
        /// </summary>
        private void StartScoreCheckBackgroundAction()
        {
            // scoreboard interface score mismatch notification-specific check
            if (!_scoreMismatchNotificationsEnabled)
            {
                return;
            }
            if (_scoreCheckBackgroundAction != null)
            {
                // recurring, already running
                return;
            }
            // Each tick runs ScoreCheckAction.
            _scoreCheckBackgroundAction = new IntervalAction(_refreshInterval, ScoreCheckAction);
            _scoreCheckBackgroundAction.Start();
        }

        /// <summary>
        /// Clears the feed score only for the active fixture; values held for other fixtures keep
        /// theirs.
        /// </summary>
        private void ClearFeedScore()
        {
            string fixtureId = _activeFixtureProvider.FixtureId;
            if (string.IsNullOrEmpty(fixtureId))
            {
                return;
            }
            ScoreAggregatedValue value = GetOrCreateAggregatedValue(fixtureId);
            value.ClearFeedScore();
        }

        /// <summary>
        /// Creates an empty aggregated value for a fixture that has not been seen yet, and locks it
        /// so both team scores are read together.
        /// </summary>
        public Score GetScoreFromFeed(string fixtureId)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            lock (aggregatedValue)
            {
                return aggregatedValue.GetScoreFromFeed();
            }
        }

        private void OnTeamUpdated(TeamGeneralInfoUpdatedEventDto @event)
        {
            // Converts the event through the resolver and hands it to the V2 overload.
            OnTeamUpdated(_eventBackwardsResolver.ResolveTeamDetails(@event));
        }

        private void OnTeamUpdated(TeamGeneralInfoUpdatedEventDtoV2 @event)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (aggregatedValue)
            {
                // Home and Away set the matching id from the event; Unknown maps Team1 to home and
                // Team2 to away; any other enum value throws.
                switch (@event.TeamInfo.TeamAdvantage)
                {
                    case TeamAdvantageDto.Home:
                        aggregatedValue.HomeTeamId = @event.TeamId;
                        break;
                    case TeamAdvantageDto.Away:
                        aggregatedValue.AwayTeamId = @event.TeamId;
                        break;
                    case TeamAdvantageDto.Unknown:
                        // assuming that team id = team number is not true for frontend games
                        if (@event.TeamId == TeamIdDto.Team1)
                        {
                            aggregatedValue.HomeTeamId = TeamIdDto.Team1;
                        }
                        if (@event.TeamId == TeamIdDto.Team2)
                        {
                            aggregatedValue.AwayTeamId = TeamIdDto.Team2;
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Recalculates the local score for the event's fixture and, when notifications are
        /// enabled, checks whether mismatches have ended.
        /// </summary>
        private void OnScoreChanged(EventDto @event)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // Events during a rebootstrap are skipped; AfterRebootstrap recalculates and compares
            // once the replay is done.
            if (aggregatedValue.IsRebootstrapping)
            {
                return;
            }
            lock (aggregatedValue)
            {
                // SetCurrentScore locks the value again, which a .NET monitor allows for the
                // thread that already holds it.
                SetCurrentScore(aggregatedValue);
                if (!_scoreMismatchNotificationsEnabled)
                {
                    return;
                }
                HandleScoreChanges(aggregatedValue);
            }
        }

        /// <summary>
        /// Applies a scoreboard reading to the active fixture only.
        /// </summary>
        private void ScoreboardInterfaceReaderOnScoreboardUpdated(object sender,
            ScoreboardUpdatedEventArgs<BasketballScoreboardModel> e)
        {
            if (!_scoreFeedEnabled)
            {
                return;
            }

            ScoreAggregatedValue[] aggregatedValues = GetAggregatedValues().ToArray();
            string activeFixtureId = _activeFixtureProvider.FixtureId;
            // SingleOrDefault requires at most one value per fixture id and gives null when the
            // active fixture has no value yet.
            ScoreAggregatedValue value = aggregatedValues.SingleOrDefault(val => val.FixtureId == activeFixtureId);

            // This is a safety net for a potential rare condition.
            // When we receive a score message from the scoreboard but the fixture has not been bootstrapped yet,
            // don't proceed and risk processing the event against a default initial state.
            // In the end it doesn't matter as we'd just had to wait longer than we ideally could for the cache to become populated.
            if (value == null)
            {
                return;             
            }

            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName("Processing scoreboard interface score message after validation")))
            {
                lock (value)
                {
                    // Item1 holds the home score and Item2 the away score. Example: a stored feed
                    // of 45-40 and a reading of 45-40 returns here with no event.
                    if (value.FeedScores.Item1 == e.Scoreboard.HomeTeamScore && value.FeedScores.Item2 == e.Scoreboard.AwayTeamScore)
                    {
                        // nothing changed so not interested
                        return;
                    }

                    // capture the new feed score
                    value.SetCurrentScoreFeed(e.Scoreboard.HomeTeamScore, e.Scoreboard.AwayTeamScore);

                    // ScoreUpdated carries the Team1 and Team2 scores that GetScoreFromFeed
                    // returns, not the raw home and away pair.
                    Score newScore = value.GetScoreFromFeed();

                    // notify score feed change
                    ScoreUpdated?.Invoke(this,
                        new ScoreUpdatedEventArgs
                        {
                            Team1Score = newScore.Team1Score,
                            Team2Score = newScore.Team2Score,
                        });

                    // score mismatch notification-specific check
                    if (!_scoreMismatchNotificationsEnabled)
                    {
                        return;
                    }

                    // Comparison runs after the feed is stored, so it sees the new reading.
                    HandleScoreChanges(value);
                }
            }
        }

        /// <summary>
        /// Asks ScoreService for the fixture's score and stores it as the local score; the lock
        /// covers callers such as AfterRebootstrap that do not already hold it.
        /// </summary>
        private void SetCurrentScore(ScoreAggregatedValue value)
        {
            lock (value)
            {
                value.SetCurrentScoreLocal(_scoreService.GetCurrentScore(value.FixtureId));
            }
        }

        /// <summary>
        /// Only ends mismatches and restores Reliable; raising a mismatch is left to
        /// ScoreCheckAction after its delay. Example: feed 50-48 against local 50-46 stops Team1 if
        /// it was raised, leaves Team2 raised and sends no Reliable command.
        /// </summary>
        private void HandleScoreChanges(ScoreAggregatedValue value)
        {
            Score feedScore = value.GetScoreFromFeed();

            // notify mismatch end in team 1
            if (feedScore.Team1Score == value.CurrentScore.Team1Score)
            {
                InvokeScoreMismatchStopped(value, TeamIdDto.Team1);
            }

            // notify mismatch end in team 2
            if (feedScore.Team2Score == value.CurrentScore.Team2Score)
            {
                InvokeScoreMismatchStopped(value, TeamIdDto.Team2);
            }

            // notify complete score mismatch end then set score status as reliable
            if (feedScore.Team1Score == value.CurrentScore.Team1Score &&
                feedScore.Team2Score == value.CurrentScore.Team2Score)
            {
                ChangeScoreStatusToReliable(value);
            }
        }

        /// <summary>
        /// The flag makes a repeated start a no-op; any teamId other than Team1 is treated as
        /// Team2.
        /// </summary>
        private void InvokeScoreMismatchStarted(ScoreAggregatedValue value, TeamIdDto teamId)
        {
            if (teamId == TeamIdDto.Team1)
            {
                if (value.ScoreMismatchRaisedTeam1)
                {
                    return;
                }
                ScoresMismatchTeam1Started?.Invoke(this, EventArgs.Empty);
                value.ScoreMismatchRaisedTeam1 = true;
                return;
            }

            if (value.ScoreMismatchRaisedTeam2)
            {
                return;
            }
            ScoresMismatchTeam2Started?.Invoke(this, EventArgs.Empty);
            value.ScoreMismatchRaisedTeam2 = true;
        }

        /// <summary>
        /// Raises Stopped only when Started was raised before, then clears the flag so a later
        /// mismatch can be raised again.
        /// </summary>
        private void InvokeScoreMismatchStopped(ScoreAggregatedValue value, TeamIdDto teamId)
        {
            if (teamId == TeamIdDto.Team1)
            {
                if (!value.ScoreMismatchRaisedTeam1)
                {
                    return;
                }
                ScoresMismatchTeam1Stopped?.Invoke(this, EventArgs.Empty);
                value.ScoreMismatchRaisedTeam1 = false;
                return;
            }

            if (!value.ScoreMismatchRaisedTeam2)
            {
                return;
            }
            ScoresMismatchTeam2Stopped?.Invoke(this, EventArgs.Empty);
            value.ScoreMismatchRaisedTeam2 = false;
        }

        /// <summary>
        /// Sends Reliable only when the stored status is something else, such as Unreliable.
        /// </summary>
        private void ChangeScoreStatusToReliable(ScoreAggregatedValue value)
        {
            if (value.ScoreStatus == ScoreStatusDto.Reliable)
            {
                return;
            }
            
            _commandSender.SendAndWait(new ChangeScoreStatusCommand
            {
                Id = Guid.NewGuid(),
                CorrelationId = Guid.NewGuid(),
                FixtureId = value.FixtureId,
                ScoreStatus = ScoreStatusDto.Reliable,
                ClockTime = new ClockTime(value.GetCalculatedRemainingTime(), SynchronizedDateTime.GetUtcNow()),
            });
        }

        /// <summary>
        /// Copies the clock state after the adjustment, including whether it came from the clock
        /// device.
        /// </summary>
        private void OnClockAdjusted(ClockAdjustedEventDto @event) =>
            OnDomainEvent(@event, value =>
            {
                value.ClockState.UtcTime = @event.ClockStateAfterAdjustment.TimeStampUtc;
                value.ClockState.FromDevice = @event.IsFromClockDevice;
                value.ClockState.RemainingTime = @event.ClockStateAfterAdjustment.RemainingTime;
                value.ClockState.IsClockRunning = @event.ClockStateAfterAdjustment.IsRunning;
            });

        private void OnClockStopped(ClockStoppedEventDto @event) =>
            OnDomainEvent(@event, value =>
            {
                value.ClockState.UtcTime = @event.ClockState.TimeStampUtc;
                value.ClockState.FromDevice = @event.IsFromClockDevice;
                value.ClockState.RemainingTime = @event.ClockState.RemainingTime;
                value.ClockState.IsClockRunning = @event.ClockState.IsRunning;
            });

        private void OnClockStarted(ClockStartedEventDto @event) =>
            OnDomainEvent(@event, value =>
            {
                value.ClockState.UtcTime = @event.ClockState.TimeStampUtc;
                value.ClockState.FromDevice = @event.IsFromClockDevice;
                value.ClockState.RemainingTime = @event.ClockState.RemainingTime;
                value.ClockState.IsClockRunning = @event.ClockState.IsRunning;
            });

        /// <summary>
        /// Creates the value for the event's fixture if needed and runs the update under its lock,
        /// the same lock the comparisons use.
        /// </summary>
        private void OnDomainEvent(Event @event, Action<ScoreAggregatedValue> eventHandler)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (aggregatedValue)
            {
                eventHandler.Invoke(aggregatedValue);
            }
        }

        /// <summary>
        /// After a replay, recalculates the local score and compares it with the feed, which can
        /// end mismatches or send Reliable.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ScoreAggregatedValue aggregatedValue)
        {
            SetCurrentScore(aggregatedValue);
            if (!_scoreMismatchNotificationsEnabled)
            {
                return;
            }
            lock (aggregatedValue)
            {
                HandleScoreChanges(aggregatedValue);
            }
        }
    }
}
