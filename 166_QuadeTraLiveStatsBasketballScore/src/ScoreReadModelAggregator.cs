/*
 * Keeps a per-fixture basketball score read model up to date from an event stream and answers
 * score queries from it. The constructor registers one handler per event type with the base class
 * dispatcher, and every handler goes through OnEvent, which fetches the fixture's
 * ScoreAggregatedValue and applies the change while holding a lock on that value. Field goals and
 * free throws become Shot records worth 0 to 3 points. Fouls, turnovers, timeouts and jump balls
 * are kept as game actions with an id and a game time. Substitutions, periods and clock states are
 * passed to their own methods on the value. The public query methods take the same lock and
 * delegate to the value, or to the injected calculator for scoring statistics, so a query runs
 * either before or after any single OnEvent update, never during one.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.Aggregation.V2;
    using QuadeTra.LiveStats.Basketball.Aggregators.Common;
    using QuadeTra.LiveStats.Basketball.DataContracts;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
    using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;
    using QuadeTra.LiveStats.DataContracts.Events;

    /// <summary>
    /// Aggregator that provides the current basketball score. It is designed to be called
    /// from one thread, the same as the <see cref="EventStreamAggregator"/> class.
    /// However, it is thread safe within private methods so you can be sure to see its
    /// values updated even against other callers being made on the main thread.
    /// </summary>
    public class ScoreReadModelAggregator : ReadModelAggregator<ScoreAggregatedValue>, IScoreProvider
    {
        /// <summary>
        /// Calculator supplied by the caller; in this class it is used only by
        /// GetScoringStatistics, which hands it a snapshot of the fixture's data.
        /// </summary>
        private readonly ScoringStatisticsCalculatorBase scoringStatisticsCalculator;

        /// <summary>
        /// Each Register call binds an event type to the ApplyEvent overload whose parameter
        /// matches that type. Overload resolution on the generic argument picks the handler, so a
        /// new event type needs both a Register line here and a matching ApplyEvent overload below.
        /// </summary>
        public ScoreReadModelAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            ScoringStatisticsCalculatorBase scoringStatisticsCalculator)
            : base(eventStreamSubscriber)
        {
            this.scoringStatisticsCalculator = scoringStatisticsCalculator;

            this.Dispatcher.Register<GameRulesUpdatedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FixtureClearedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<JumpBallRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<TimeoutRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<TurnoverRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FoulRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FoulDoubleRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<TimeoutInsertedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<TurnoverInsertedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FoulInsertedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<JumpBallSituationEditedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<TimeoutEditedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<TurnoverEditedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FoulEditedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, this.ApplyEvent);

            this.Dispatcher.Register<FieldGoalRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FieldGoalInsertedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FieldGoalEditedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FreeThrowRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FreeThrowInsertedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FreeThrowEditedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<GameActionRemovedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<GameActionsMovedEventDto>(this, this.ApplyEvent);

            this.Dispatcher.Register<PeriodStartedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<ClockStartedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<ClockStoppedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<ClockAdjustedEventDto>(this, this.ApplyEvent);

            this.Dispatcher.Register<SubstitutionsRegisteredEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<SubstitutionsEditedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<SubstitutionsInsertedEventDto>(this, this.ApplyEvent);
        }

        /// <summary>
        /// Game actions, rules and latest game time are all read inside one lock, so the calculator
        /// sees them in a consistent state; a null timeRange is passed through to the calculator
        /// unchanged.
        /// </summary>
        public ScoringStatistics GetScoringStatistics(string fixtureId, MatchTimeRange timeRange = null)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            lock (scoreValue)
            {
                return this.scoringStatisticsCalculator.CalculateScoringStatistics(scoreValue.GetGameActions(), timeRange, scoreValue.GameRules, scoreValue.GetLatestKnownGameTime());
            }
        }

        public List<ScoreWithPeriod> GetScoresByPeriod(string fixtureId, MatchTimeRange timeRange = null)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            // Score rows and the zero-row padding below are built under one lock, so both see the
            // same periods and game rules.
            lock (scoreValue)
            {
                var result = scoreValue.GetScoresByPeriod(timeRange);

                // With no range, or a range that is not defined, the value's rows are returned as
                // they are, with no padding and no extra sorting.
                if (timeRange == null || !timeRange.IsDefined())
                {
                    return result;
                }
                else
                {
                    var periods = scoreValue.Periods;
                    // Both ends of the filter and each period start are turned into match times
                    // with the same game rules, so the comparisons below use one scale.
                    var filterFrom = timeRange.From.CalculateMatchTime(scoreValue.GameRules);
                    var filterTo = timeRange.To.CalculateMatchTime(scoreValue.GameRules);
                    foreach (var period in periods)
                    {
                        // The PeriodTime is built from the period's number, overtime flag and
                        // length, and its match time is taken as the period's start for the
                        // comparison.
                        var periodFrom = new PeriodTime(period.Number, period.IsOvertime, period.Length).CalculateMatchTime(scoreValue.GameRules);
                        // The range is half-open: a period starting exactly at filterFrom is
                        // included, one starting exactly at filterTo is not. A row counts as
                        // already present only when both number and overtime flag match, so period
                        // 1 and overtime 1 are distinct. For example, a range covering periods 2
                        // and 3 where period 3 has no scoring yields a 0-0 row for period 3.
                        if (periodFrom >= filterFrom &&
                            periodFrom < filterTo &&
                            !result.Any(s => s.Period.Number == period.Number && s.Period.IsOvertime == period.IsOvertime))
                        {
                            result.Add(new ScoreWithPeriod(new Period(period.Number, period.IsOvertime)) { Team1Score = 0, Team2Score = 0 });
                        }
                    }

                    // Padded rows are appended at the end, so the list is sorted again by Period
                    // to put them back in period order.
                    return result.OrderBy(s => s.Period).ToList();
                }
            }
        }

        public List<ScoreWithPeriod> GetScoresByInterval(string fixtureId)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            lock (scoreValue)
            {
                return scoreValue.GetScoresByInterval();
            }
        }

        public Score GetCurrentScore(string fixtureId)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            lock (scoreValue)
            {
                return scoreValue.CurrentScore;
            }
        }

        /// <summary>
        /// Both action ids are nullable and are passed through as given; the value decides what a
        /// null bound means.
        /// </summary>
        public Score GetScoreChange(string fixtureId, int? fromActionId, int? toActionId)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            lock (scoreValue)
            {
                return scoreValue.GetScoreChange(fromActionId, toActionId);
            }
        }

        /// <summary>
        /// Accumulates the player points scored in each period and overtime into one quarter by quarter scoring.
        /// </summary>
        /// <returns>Accumulated quarter by quarter scoring</returns>
        public QuarterByQuarterScoring GetQuarterByQuarterPlayerScorings(string fixtureId, MatchTimeRange timeRange)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            lock (scoreValue)
            {
                return scoreValue.GetQuarterByQuarterPlayerScorings(timeRange);
            }
        }

        /// <summary>
        /// Gets the shots in the time range, filtered by the given players, result and points value.
        /// </summary>
        public Shots GetShots(
            string fixtureId,
            MatchTimeRange timeRange,
            long[] team1PlayerIds,
            long[] team2PlayerIds,
            bool includeMade,
            bool includeMissed,
            bool include2Pointers,
            bool include3Pointers,
            bool shotsByAllPlayersTeam1 = false,
            bool shotsByAllPlayersTeam2 = false)
        {
            // All filter flags and player id arrays go to the value unchanged; this method adds
            // only the lookup and the lock.
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            lock (scoreValue)
            {
                return scoreValue.GetShots(timeRange, team1PlayerIds, team2PlayerIds, includeMade, includeMissed, include2Pointers, include3Pointers, shotsByAllPlayersTeam1, shotsByAllPlayersTeam2);
            }
        }

        public GameTime GetLatestKnownGameTime(string fixtureId)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(fixtureId);

            lock (scoreValue)
            {
                return scoreValue.GetLatestKnownGameTime();
            }
        }

        /// <summary>
        /// Nothing extra is done for this aggregator after a fixture is rebootstrapped.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ScoreAggregatedValue aggregatedValue)
        {
        }

        /// <summary>
        /// Shots capture the rules in force when they are created or re-timed, so a rules update
        /// affects shots and periods handled after it.
        /// </summary>
        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.GameRules = @event.GameRules);
        }

        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue =>
            {
                // Points derive from the result and the location: a made shot at a Two location
                // scores 2, a made shot at any other location scores 3, and a miss scores 0. The
                // location is read only when the shot succeeded.
                var points = @event.Succeeded ? (@event.Location.Points == ScoringPointsDto.Two ? 2 : 3) : 0;
                var shot = new Shot(@event.GameActionId, @event.GameTime, @event.TeamId, points, scoreValue.GameRules, @event.Location);
                // No player is set here; FieldGoalAllocatedToPlayer fills PlayerId later through
                // EditShot on the same game action id.
                scoreValue.AddShot(shot);
            });
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            this.OnEvent(@event, scoreValue =>
            {
                scoreValue.EditShot(@event.GameActionId, shot =>
                {
                    shot.PlayerId = @event.PlayerId;
                });
            });
        }

        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            this.OnEvent(@event, scoreValue =>
            {
                // Same points rule as a registered field goal. The player is known up front, and
                // the shot goes to the given position instead of being appended.
                var points = @event.Succeeded ? (@event.Location.Points == ScoringPointsDto.Two ? 2 : 3) : 0;
                var shot = new Shot(@event.GameActionId, @event.GameTime, @event.TeamId, points, scoreValue.GameRules, location: @event.Location) { PlayerId = @event.PlayerId };
                scoreValue.InsertShot(shot, @event.Position);
            });
        }

        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.EditShot(@event.GameActionId, shot =>
            {
                // Every field is replaced from the event. SetTime takes the current game rules, so
                // the shot's time is recomputed with those rules, not the ones it was created
                // with.
                shot.Points = @event.Succeeded ? (@event.Location.Points == ScoringPointsDto.Two ? 2 : 3) : 0;
                shot.SetTime(@event.GameTime, scoreValue.GameRules);
                shot.TeamId = @event.TeamId;
                shot.PlayerId = @event.PlayerId;
                shot.Location = @event.Location;
            }));
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue =>
            {
                // Free throws have no field location and score 1 when made and 0 when missed.
                var shot = new Shot(
                    @event.GameActionId,
                    @event.GameTime,
                    @event.TeamId,
                    @event.Succeeded ? 1 : 0,
                    scoreValue.GameRules,
                    location: null)
                {
                    PlayerId = @event.PlayerId
                };

                scoreValue.AddShot(shot);
            });
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            this.OnEvent(@event, scoreValue =>
            {
                var shot = new Shot(
                    @event.GameActionId,
                    @event.GameTime,
                    @event.TeamId,
                    @event.Succeeded ? 1 : 0,
                    scoreValue.GameRules,
                    location: null)
                {
                    PlayerId = @event.PlayerId
                };

                // Inserted free throws are placed at the event's position, while registered ones
                // are appended through AddShot.
                scoreValue.InsertShot(shot, @event.Position);
            });
        }

        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.EditShot(@event.GameActionId, shot =>
            {
                // Team, player, result and time are all overwritten, so a partial edit must still
                // carry the unchanged values.
                shot.Points = @event.Succeeded ? 1 : 0;
                shot.TeamId = @event.TeamId;
                shot.PlayerId = @event.PlayerId;
                shot.SetTime(@event.GameTime, scoreValue.GameRules);
            }));
        }

        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            // Only the result changes here; team, player and time keep their previous values.
            this.OnEvent(@event, scoreValue => scoreValue.EditShot(@event.GameActionId, shot => shot.Points = @event.Succeeded ? 1 : 0));
        }

        private void ApplyEvent(GameActionRemovedEventDto @event)
        {
            // Removal goes by game action id through the value's DeleteGameAction, the same id
            // used when the action was added, inserted or edited.
            this.OnEvent(@event, scoreValue => scoreValue.DeleteGameAction(@event.GameActionId));
        }

        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            // Uses EditShotSafe rather than EditShot, the only handler here that does.
            this.OnEvent(@event, scoreValue => scoreValue.EditShotSafe(@event.GameActionId, shot =>
            {
                shot.Location = @event.Location;
                // A missed shot keeps 0 points; only a made shot is re-scored from its new
                // location. For example, a made 2-pointer moved to a Three location becomes 3, and
                // a missed one stays 0.
                if (shot.Points != 0)
                {
                    shot.Points = @event.Location.Points == ScoringPointsDto.Three ? 3 : 2;
                }
            }));
        }

        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            // Clear runs under the fixture's lock like any other update, so queries see the value
            // either before or after it is cleared.
            this.OnEvent(@event, scoreValue => scoreValue.Clear());
        }

        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.InsertSubstitutions(@event.PlayerSubstitutions, @event.Position, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(SubstitutionsInsertedEventDto @event)
        {
            // Each team's list is inserted in its own OnEvent call, taking the lock twice, so a
            // query between the two calls can see team 1's substitutions without team 2's.
            this.OnEvent(@event, scoreValue => scoreValue.InsertSubstitutions(@event.Team1PlayerSubstitutions, @event.Position, @event.GameTime, @event.SubstitutionGroupId));
            this.OnEvent(@event, scoreValue => scoreValue.InsertSubstitutions(@event.Team2PlayerSubstitutions, @event.Position, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            // Non-scoring actions keep only their id, game time and position in the score model;
            // no points or team are passed.
            this.OnEvent(@event, scoreValue => scoreValue.InsertGameAction(@event.GameActionId, @event.GameTime, @event.Position));
        }

        private void ApplyEvent(TurnoverInsertedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.InsertGameAction(@event.GameActionId, @event.GameTime, @event.Position));
        }

        private void ApplyEvent(TimeoutInsertedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.InsertGameAction(@event.GameActionId, @event.GameTime, @event.Position));
        }

        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.RegisterSubstitutions(@event.PlayerSubstitutions, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(SubstitutionsRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.RegisterSubstitutions(@event.Team1PlayerSubstitutions, @event.GameTime, @event.SubstitutionGroupId));
            // As with insertion, the two teams are applied as two separate locked updates, team 1
            // first.
            this.OnEvent(@event, scoreValue => scoreValue.RegisterSubstitutions(@event.Team2PlayerSubstitutions, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        {
            // Registered non-scoring actions are appended with their id and game time, unlike the
            // Inserted variants, which carry a position.
            this.OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(FoulDoubleRegisteredEventDto @event)
        {
            // A double foul has no game time of its own here; its time is copied from the first
            // foul's action, identified by FirstFoulId.
            this.OnEvent(@event, scoreValue => scoreValue.AddGameActionCopyGameTimeFrom(@event.GameActionId, @event.FirstFoulId));
        }

        private void ApplyEvent(TurnoverRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(TimeoutRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(JumpBallRegisteredEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        {
            // Group edits pass modified, added and deleted substitutions together in a single
            // update.
            this.OnEvent(@event, scoreValue => scoreValue.EditSubstitutions(@event.ModifiedSubstitutions, @event.AddedSubstitutions, @event.DeletedSubstitutionIds, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(SubstitutionsEditedEventDto @event)
        {
            // If there are no added substitutions for team 1 then update the two teams in different orders.  This keeps the generation of some unused
            // ids constant with historical fixtures, meaning that newly generated ids will also be the same as they have
            // been before this code change.  Even though they are otherwise unused ids so there would be no problem.
            if (@event.Team1AddedSubstitutions.Any())
            {
                // Per-team edits pass an empty modified list, so only additions and deletions are
                // applied. The branch only swaps which team goes first.
                this.OnEvent(@event, scoreValue => scoreValue.EditSubstitutions(new PlayerSubstitutionDto[0], @event.Team1AddedSubstitutions, @event.Team1DeletedSubstitutionIds, @event.GameTime, @event.SubstitutionGroupId));
                this.OnEvent(@event, scoreValue => scoreValue.EditSubstitutions(new PlayerSubstitutionDto[0], @event.Team2AddedSubstitutions, @event.Team2DeletedSubstitutionIds, @event.GameTime, @event.SubstitutionGroupId));
            }
            else
            {
                this.OnEvent(@event, scoreValue => scoreValue.EditSubstitutions(new PlayerSubstitutionDto[0], @event.Team2AddedSubstitutions, @event.Team2DeletedSubstitutionIds, @event.GameTime, @event.SubstitutionGroupId));
                this.OnEvent(@event, scoreValue => scoreValue.EditSubstitutions(new PlayerSubstitutionDto[0], @event.Team1AddedSubstitutions, @event.Team1DeletedSubstitutionIds, @event.GameTime, @event.SubstitutionGroupId));
            }
        }

        private void ApplyEvent(FoulEditedEventDto @event)
        {
            // Edits to non-scoring actions change only their game time.
            this.OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(TurnoverEditedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(TimeoutEditedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(JumpBallSituationEditedEventDto @event)
        {
            this.OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(PeriodStartedEventDto @event)
        {
            this.OnEvent(@event, scoreValue =>
            {
                // The period is added before the clock is set, and the clock starts stopped at the
                // full length of either an overtime or a regular period, taken from the rules the
                // value currently holds, timed at the event's UTC time.
                scoreValue.AddPeriod(@event.Period);
                scoreValue.SetGameClock(@event.Period.IsOvertime ? scoreValue.GameRules.OverTimePeriodLength : scoreValue.GameRules.PeriodLength, @event.UtcEventTime, false);
            });
        }

        private void ApplyEvent(ClockStartedEventDto @event)
        {
            // Start and stop events both pass the clock state's remaining time, timestamp and
            // running flag as they are, so the running flag comes from the event rather than from
            // the event type.
            this.OnEvent(@event, bs => bs.SetGameClock(@event.ClockState.RemainingTime, @event.ClockState.TimeStampUtc, @event.ClockState.IsRunning));
        }

        private void ApplyEvent(ClockStoppedEventDto @event)
        {
            this.OnEvent(@event, bs => bs.SetGameClock(@event.ClockState.RemainingTime, @event.ClockState.TimeStampUtc, @event.ClockState.IsRunning));
        }

        private void ApplyEvent(ClockAdjustedEventDto @event)
        {
            // Only the state after the adjustment is used.
            this.OnEvent(@event, bs => bs.SetGameClock(@event.ClockStateAfterAdjustment.RemainingTime, @event.ClockStateAfterAdjustment.TimeStampUtc, @event.ClockStateAfterAdjustment.IsRunning));
        }

        /// <summary>
        /// Every event handler funnels through here. The fixture's value is looked up from the
        /// event's FixtureId and used as the lock, which the query methods also lock on, so each
        /// update delegate runs without a query in the middle of it.
        /// </summary>
        private void OnEvent(Event @event, Action<ScoreAggregatedValue> update)
        {
            var scoreValue = this.GetOrCreateAggregatedValue(@event.FixtureId);
            lock (scoreValue)
            {
                update(scoreValue);
            }
        }

        private void ApplyEvent(GameActionsMovedEventDto @event)
        {
            // The listed game events are moved to sit after the target event id.
            this.OnEvent(@event, scoreValue => scoreValue.MoveGameActions(@event.GameEventIds, @event.TargetEventIdToInsertAfter));
        }
    }
}
