/*
 * Builds per-fixture basketball box scores from a live game-event stream and answers box score
 * queries from them. The constructor registers one handler with the dispatcher for each event
 * type. Most handlers lock the fixture's BoxScoreValue and add, insert, edit or delete statistic
 * records in it. Each query locks the same value, filters the stored statistics by period time or
 * by substitution id, and applies them to a new BoxScore model. It then fills in playing time and
 * plus/minus from the players-on-court and score aggregators and finishes the derived figures.
 * Child records such as assists, blocks, rebounds, steals and fouls-on are tied to their parent
 * action by id, so the edit handlers copy a parent's time and team changes to those children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.Instrumentation;

namespace QuadeTra.LiveStats.Basketball.BoxScore
{
    /// <summary>
    /// Read model keyed by fixture id. The base class supplies GetOrCreateAggregatedValue and the
    /// Dispatcher that routes incoming events to the ApplyEvent overloads registered below.
    /// </summary>
    public class BoxScoreReadModelAggregator: ReadModelAggregator<BoxScoreValue>, IBoxScoreProvider
    {
        /// <summary>
        /// Supplies the latest known game time, used as the default end of a query range, and the
        /// score change between two actions, used for plus/minus.
        /// </summary>
        private readonly ScoreReadModelAggregator scoreAggregator;
        /// <summary>
        /// Supplies each player's on-court intervals for a time range, used for playing time and
        /// plus/minus.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator playersOnCourtAggregator;
        
        /// <summary>
        /// Registers every handled event type against the dispatcher. An event type missing from
        /// this list never reaches its ApplyEvent overload, so a new handler needs a matching
        /// Register call here.
        /// </summary>
        public BoxScoreReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber, ScoreReadModelAggregator scoreAggregator, PlayersOnCourtReadModelAggregator playersOnCourtAggregator) : base(eventStreamSubscriber)
        {
            this.scoreAggregator = scoreAggregator;
            this.playersOnCourtAggregator = playersOnCourtAggregator;
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionTimeModifiedEventDto>(this, ApplyEvent);

            //Shot
            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);

            //Foul
            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulDoubleRegisteredEventDto>(this, ApplyEvent);

            //Turnover
            Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);

            //Starters
            Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StartingFiveEditedEventDto>(this, ApplyEvent);

            //Substitution
            Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsInsertedEventDto>(this, ApplyEvent);

            //License
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);

            //Timeout
            Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);

            //JumpBall
            Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);

            //Period
            Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);

            //GameAction
            Dispatcher.Register<GameActionsMovedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Whole-game box score: a null range makes the main overload run from the minimum period
        /// time to the latest known game time.
        /// </summary>
        public BoxScore.Model.BoxScore GetBoxScore(string fixtureId)
        {
            return GetBoxScore(fixtureId, null);
        }

        /// <summary>
        /// Builds a box score for a period-time range, or for the whole game when timeRange is
        /// null.
        /// </summary>
        public BoxScore.Model.BoxScore GetBoxScore(string fixtureId, MatchTimeRange timeRange)
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(null, "GetBoxScore")))
            {
                // A range that is supplied must have both ends; only a null range as a whole falls
                // back to the defaults below.
                if (timeRange != null)
                {
                    Guard.ArgumentNotNull(timeRange.From, "From");
                    Guard.ArgumentNotNull(timeRange.To, "To");
                }
                
                var boxScoreValue = GetOrCreateAggregatedValue(fixtureId);
                
                // Handlers mutate the same BoxScoreValue under this lock, so filtering and
                // applying statistics see one consistent snapshot.
                lock (boxScoreValue)
                {
                    // Before the value reports itself ready, the result carries only the two
                    // rosters with no statistics applied and no time-related figures.
                    if (!boxScoreValue.IsMessageReady)
                    {
                        return new BoxScore.Model.BoxScore(boxScoreValue.Team1Players, boxScoreValue.Team2Players);
                    }

                    // Open ends default to the very start of the game and to the score
                    // aggregator's latest known game time.
                    var from = timeRange?.From ?? PeriodTime.MinimumPeriodTime();
                    var to = timeRange?.To ?? scoreAggregator.GetLatestKnownGameTime(fixtureId).PeriodTime;

                    var boxScore = new BoxScore.Model.BoxScore(boxScoreValue.Team1Players, boxScoreValue.Team2Players);
                    
                    // Each statistic in range adds its own contribution to the model through
                    // Apply, for example a made field goal adds to the shooter's and team's
                    // counts.
                    var statsInRange = boxScoreValue.Filter(@from, to);
                    foreach (var stat in statsInRange)
                        stat.Apply(boxScore);

                    // From stays null when no range was given, so the on-court aggregator gets an
                    // open start, while To is always filled in with the latest known time.
                    var normalizedTimeRange = new MatchTimeRange { From = timeRange?.From, To = timeRange?.To ?? scoreAggregator.GetLatestKnownGameTime(fixtureId).PeriodTime };
                    var playersPlayingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, normalizedTimeRange);

                    // Playing time and plus/minus come from on-court intervals rather than from
                    // the applied statistics, so they are written per team after the counts are in
                    // place.
                    CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team1], boxScore.Team1BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);
                    CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team2], boxScore.Team2BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);

                    // Runs last because the derived figures depend on the counts, playing time and
                    // plus/minus set above.
                    boxScore.CompleteCalculations(boxScoreValue.EfficiencyCalculator);
                    return boxScore;
                }
            }
        }

        /// <summary>
        /// Returns technical and team fouls in a period-time range, or across the whole game when
        /// range is null. Unlike the box score queries, it does not check IsMessageReady.
        /// </summary>
        public IEnumerable<TechnicalFoul> GetTechnicalFouls(string fixtureId, MatchTimeRange range)
        {
            if (range != null)
            {
                Guard.ArgumentNotNull(range.From, "From");
                Guard.ArgumentNotNull(range.To, "To");
            }
            var boxScoreValue = GetOrCreateAggregatedValue(fixtureId);

            lock (boxScoreValue)
            {
                var from = range?.From ?? PeriodTime.MinimumPeriodTime();
                var to = range?.To ?? scoreAggregator.GetLatestKnownGameTime(fixtureId).PeriodTime;
                // Each stored foul record is wrapped in a TechnicalFoul for the caller.
                return boxScoreValue.GetTechnicalAndTeamFouls(from, to).Select(f =>  new TechnicalFoul(f));
            }
        }

        /// <summary>
        /// Box score between two substitution records instead of two clock times. Either id may be
        /// null to leave that end open.
        /// </summary>
        public BoxScore.Model.BoxScore GetBoxScore(string fixtureId, int? fromSubstitutionId, int? toSubstitutionId)
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(null, "GetBoxScore")))
            {
                var boxScoreValue = GetOrCreateAggregatedValue(fixtureId);

                lock (boxScoreValue)
                {
                    if (!boxScoreValue.IsMessageReady)
                    {
                        return new BoxScore.Model.BoxScore(boxScoreValue.Team1Players, boxScoreValue.Team2Players);
                    }

                    SubstitutionStatistic fromSub = null;
                    SubstitutionStatistic toSub = null;

                    if (fromSubstitutionId != null)
                    {
                        // The id must resolve to a SubstitutionStatistic. Any other statistic
                        // type, or a lookup that gives null, ends in an ArgumentException naming
                        // the parameter.
                        fromSub = boxScoreValue.GetStatistic<BoxScoreStatistic>(fromSubstitutionId.Value) as SubstitutionStatistic;
                        if (fromSub == null)
                        {
                            throw new ArgumentException("Provided argument is not a substitution", "fromSubstitutionId");
                        }
                    }

                    if (toSubstitutionId != null)
                    {
                        toSub = boxScoreValue.GetStatistic<BoxScoreStatistic>(toSubstitutionId.Value) as SubstitutionStatistic;
                        if (toSub == null)
                        {
                            throw new ArgumentException("Provided argument is not a substitution", "toSubstitutionId");
                        }
                    }

                    // Filtering by action id uses the order of the stored statistics rather than
                    // their clock times.
                    var statsInRange = boxScoreValue.Filter(fromSubstitutionId, toSubstitutionId);
                    var boxScore = new BoxScore.Model.BoxScore(boxScoreValue.Team1Players, boxScoreValue.Team2Players);

                    foreach (var stat in statsInRange)
                        stat.Apply(boxScore);

                    // The time range for playing-time figures comes from the bounding
                    // substitutions' own times. An open start falls back to the match start under
                    // the current game rules, and an open end falls back to the latest known game
                    // time.
                    var timeRangeStart = fromSub?.Time ?? GameTime.GetMatchStartTime(boxScoreValue.GameRules);
                    var timeRangeEnd = toSub?.Time ?? scoreAggregator.GetLatestKnownGameTime(fixtureId);

                    // Unlike the time-range overload, From is always set here, because the start
                    // is resolved to a concrete time above.
                    var normalizedTimeRange = new MatchTimeRange { From = timeRangeStart.PeriodTime, To = timeRangeEnd.PeriodTime };
                    var playersPlayingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, normalizedTimeRange);

                    CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team1], boxScore.Team1BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);
                    CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team2], boxScore.Team2BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);

                    boxScore.CompleteCalculations(boxScoreValue.EfficiencyCalculator);
                    return boxScore;
                }
            }
        }

        /// <summary>
        /// Builds a total box score plus one box score per period. combineOvertimesToOne is passed
        /// to the model, which decides how overtime periods are grouped.
        /// </summary>
        public BoxScoreWithPeriodBoxScores GetBoxScoreWithPeriodBoxScores(string fixtureId, MatchTimeRange timeRange, bool combineOvertimesToOne)
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(null, "GetBoxScoreWithPeriodBoxScores")))
            {
                var boxScoreValue = GetOrCreateAggregatedValue(fixtureId);

                lock (boxScoreValue)
                {
                    if (!boxScoreValue.IsMessageReady)
                    {
                        // A not-ready value still yields the composite shell, built from the
                        // rosters, known periods and rules, with no statistics applied.
                        return new BoxScoreWithPeriodBoxScores(boxScoreValue.Team1Players, boxScoreValue.Team2Players, combineOvertimesToOne, timeRange, boxScoreValue.Periods, boxScoreValue.GameRules);
                    }

                    var from = timeRange?.From ?? PeriodTime.MinimumPeriodTime();
                    var to = timeRange?.To ?? scoreAggregator.GetLatestKnownGameTime(fixtureId).PeriodTime;

                    var boxScore = new BoxScoreWithPeriodBoxScores(boxScoreValue.Team1Players, boxScoreValue.Team2Players, combineOvertimesToOne, timeRange, boxScoreValue.Periods, boxScoreValue.GameRules);

                    var statsInRange = boxScoreValue.Filter(@from, to);
                    foreach (var stat in statsInRange)
                        boxScore.ApplyStatistic(stat);

                    var normalizedTimeRange = new MatchTimeRange { From = timeRange?.From, To = timeRange?.To ?? scoreAggregator.GetLatestKnownGameTime(fixtureId).PeriodTime };
                    var playersPlayingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, normalizedTimeRange);

                    // The total's time-related figures use the full normalized range, just as the
                    // single box score overloads do.
                    CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team1], boxScore.Total.Team1BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);
                    CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team2], boxScore.Total.Team2BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);
                    
                    boxScore.Total.CompleteCalculations(boxScoreValue.EfficiencyCalculator);

                    // Each period box score then gets its own on-court query, clipped to that
                    // period, so playing time and plus/minus are counted per period.
                    foreach (var periodBoxScore in boxScore.PeriodBoxScores)
                    {
                        var periodRange = CalculatePeriodTimeRange(normalizedTimeRange, periodBoxScore.Key, boxScoreValue.GameRules);

                        // playersPlayingStats is reused and overwritten for each period, after the
                        // total has already consumed the full-range result.
                        playersPlayingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, periodRange);

                        var bs = periodBoxScore.Value;
                        CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team1], bs.Team1BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);
                        CalculateTimeRelatedPlayerStats(fixtureId, playersPlayingStats.PlayerStats[TeamIdDto.Team2], bs.Team2BoxScore, playersPlayingStats.ActionIdFrom, playersPlayingStats.ActionIdTo);

                        bs.CompleteCalculations(boxScoreValue.EfficiencyCalculator);
                    }

                    return boxScore;
                }
            }
        }

        /// <summary>
        /// Clips the query range to one period. The game clock counts down inside a period, so a
        /// period runs from its full length to zero. For example, with a range of Q2 05:00 to Q3
        /// 03:00 and a rules period length of 10:00, Q2 gets 05:00 to 00:00 and Q3 gets 10:00 to
        /// 03:00.
        /// </summary>
        private MatchTimeRange CalculatePeriodTimeRange(MatchTimeRange fullBoxScoreTimeRange, Period period, GameRulesInfoDto gameRules)
        {
            if (period == null)
                throw new InvalidOperationException("Period is not specified");

            // Only the period that holds the range start keeps the given start clock. Every other
            // period, including every period when From is null, starts at the rules' regular or
            // overtime length.
            var periodStart = (period == fullBoxScoreTimeRange.From?.Period)
                ? fullBoxScoreTimeRange.From.Time
                : gameRules.PeriodLength(period.IsOvertime);

            // Only the period that holds the range end stops at the given clock. Every other
            // period runs to 0:00.
            var periodEnd = (period == fullBoxScoreTimeRange.To?.Period)
                ? fullBoxScoreTimeRange.To.Time
                : TimeSpan.Zero;

            return new MatchTimeRange
            {
                From = new PeriodTime(period.Number, period.IsOvertime, periodStart),
                To = new PeriodTime(period.Number, period.IsOvertime, periodEnd)
            };
        }
        
        /// <summary>
        /// Writes playing time and plus/minus for one team. Players missing from this team's box
        /// score are skipped, and both values are assigned rather than added, so calling twice for
        /// the same range gives the same result.
        /// </summary>
        private void CalculateTimeRelatedPlayerStats(string fixtureId, Player[] playersWithPlayingTimeStats, TeamEntry teamBoxScore, int? rangeStartActionId, int? rangeEndActionId)
        {
            foreach (var p in playersWithPlayingTimeStats)
            {
                var boxScoreEntry = teamBoxScore.GetPlayerBoxScoreEntry(p.Id);
                if (boxScoreEntry != null)
                {
                    var playingTime = TimeSpan.Zero;
                    var plusMinus = 0;
                    // Interval ends that are not substitutions fall back to the range's first and
                    // last action ids, for example when a starter is still on court at the range
                    // end.
                    foreach (var interval in p.OnCourtIntervals)
                    {
                        playingTime += interval.PlayingTime;
                        // Any on-court interval at all marks the player as having played. With no
                        // intervals, WasSubbedIn is left as it was and the totals are zero.
                        if (!boxScoreEntry.WasSubbedIn)
                            boxScoreEntry.WasSubbedIn = true;
                        var scoreChange = scoreAggregator.GetScoreChange(fixtureId, interval.FromSubId ?? rangeStartActionId, interval.ToSubId ?? rangeEndActionId);
                        // Plus/minus is the player's own team's points minus the opponent's during
                        // each interval. For example, an interval where Team1 scored 10 and Team2
                        // scored 6 gives +4 to a Team1 player and -4 to a Team2 player.
                        plusMinus += p.TeamId == TeamIdDto.Team1 ? scoreChange.Team1Score - scoreChange.Team2Score : scoreChange.Team2Score - scoreChange.Team1Score;
                    }

                    boxScoreEntry.PlusMinus = plusMinus;
                    boxScoreEntry.PlayingTime = playingTime;
                }
            }
        }

        /// <summary>
        /// Drops the fixture's accumulated state so the event stream can rebuild it.
        /// </summary>
        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.Clear();
            });
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Rosters are per team, so each event replaces only the named team's players.
                bs.SetPlayers(@event.TeamId, @event.Players);
            });
        }

        /// <summary>
        /// Game rules drive later GameTime conversions and period lengths, so statistics created
        /// after this event use the new rules.
        /// </summary>
        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.UpdateGameRules(@event.GameRules);
            });
        }

        /// <summary>
        /// Removes a statistic by its game action id, whatever its type.
        /// </summary>
        private void ApplyEvent(GameActionRemovedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.DeleteStatistic(@event.GameActionId);
            });
        }

        /// <summary>
        /// Recomputes location-derived flags on a field goal. An id that belongs to another
        /// statistic type finds nothing and is ignored.
        /// </summary>
        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var statistic = bs.FindStatistic<FieldGoalStatistic>(s => s.Id == @event.GameActionId).FirstOrDefault();
                if (statistic != null)
                {
                    // Points in the paint means the shot came from the three-seconds area or the
                    // restricted area.
                    statistic.IsPointsInThePaint = @event.Location.Area.In(CourtAreaDto.ThreeSeconds, CourtAreaDto.Restricted);
                    statistic.IsThreePoints = @event.Location.Points == ScoringPointsDto.Three;
                }
            });
        }

        /// <summary>
        /// Appends a new field goal without a player. FieldGoalAllocatedToPlayer and
        /// FieldGoalShotTypeAssigned fill in the player, fast-break and dunk details later.
        /// </summary>
        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.AddStatistic(new FieldGoalStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules), @event.Location.Points == ScoringPointsDto.Three, @event.Succeeded, @event.Location.Area.In(CourtAreaDto.ThreeSeconds, CourtAreaDto.Restricted), @event.SecondChancePoints, @event.PointsFromTurnover));
            });
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Sets the shooter on an existing field goal record.
                bs.EditStatistic<FieldGoalStatistic>(@event.GameActionId, s => { s.PlayerId = @event.PlayerId; });
            });
        }

        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<FieldGoalStatistic>(@event.GameActionId, s =>
                {
                    s.IsFastBreak = @event.IsFastBreak;
                    // Only a dunk shot type sets IsDunk, so reassigning another type clears it.
                    s.IsDunk = @event.ShotType == ShotTypeDto.Dunk;
                });
            });
        }

        /// <summary>
        /// Inserted shots arrive complete, with player, dunk and own-basket flags, and are placed
        /// at the given position instead of appended, which keeps the statistics in game order.
        /// </summary>
        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.InsertStatistic(new FieldGoalStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules), @event.Location.Points == ScoringPointsDto.Three, @event.Succeeded, @event.Location.Area.In(CourtAreaDto.ThreeSeconds, CourtAreaDto.Restricted), @event.SecondChancePoints, @event.PointsFromTurnover, @event.PlayerId, @event.ShotType == ShotTypeDto.Dunk)
                {
                    IsOwnBasket = @event.ShotType == ShotTypeDto.OwnBasket
                }, @event.Position);
            });
        }

        /// <summary>
        /// Replaces the shot's fields, then copies the changes to the linked assist, block and
        /// rebound so they stay consistent with it.
        /// </summary>
        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<FieldGoalStatistic>(@event.GameActionId, shot =>
                {
                    shot.IsMade = @event.Succeeded;
                    shot.IsThreePoints = @event.Location.Points == ScoringPointsDto.Three;
                    shot.Time = new GameTime(@event.GameTime, bs.GameRules);
                    shot.TeamId = @event.TeamId;
                    shot.PlayerId = @event.PlayerId;
                    shot.IsFastBreak = @event.IsFastBreak;

                    shot.IsPointsInThePaint = @event.Location.Area.In(CourtAreaDto.ThreeSeconds, CourtAreaDto.Restricted);
                    shot.IsDunk = @event.ShotType == ShotTypeDto.Dunk;
                    shot.IsOwnBasket = @event.ShotType == ShotTypeDto.OwnBasket;
                    // A null second-chance or turnover flag means the existing value is kept,
                    // while every other field is overwritten.
                    if (@event.SecondChancePoints != null)
                    {
                        shot.IsSecondChancePoints = @event.SecondChancePoints.Value;
                    }
                    if (@event.PointsFromTurnover != null)
                    {
                        shot.IsPointFromTurnover = @event.PointsFromTurnover.Value;
                    }

                    var relatedAssist = bs.GetStatisticByParentId<AssistStatistic>(shot.Id);
                    if (relatedAssist != null)
                    {
                        // An assist always shares its shot's time and team.
                        relatedAssist.Time = shot.Time;
                        relatedAssist.TeamId = shot.TeamId;
                    }

                    var relatedBlock = bs.GetStatisticByParentId<BlockStatistic>(shot.Id);
                    if (relatedBlock != null)
                    {
                        relatedBlock.Time = shot.Time;
                        // A block belongs to the defending team, which is the shot team's
                        // opponent. A shot without a player leaves BlockedPlayerId at 0.
                        relatedBlock.TeamId = shot.TeamId.Opponent();
                        relatedBlock.BlockedPlayerId = @event.PlayerId ?? 0;
                    }

                    var relatedRebound = bs.GetStatisticByParentId<ReboundStatistic>(shot.Id);
                    if (relatedRebound != null)
                    {
                        // A rebound is offensive when the rebounding team is the team that took
                        // the shot, so changing the shot's team can flip it.
                        relatedRebound.IsOffensive = (relatedRebound.TeamId == @event.TeamId);
                    }
                });
            });
        }

        private void ApplyEvent(AssistRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // An assist whose shot cannot be found is dropped without error.
                var shot = bs.GetShotStatistic(@event.ShotId);
                if (shot == null)
                {
                    return;
                }

                // The assist is placed directly after its shot in the statistic order, and it
                // takes the shot's team and time.
                var relativePosition = new GameActionRelativePositionDto { GameActionId = shot.Id, Order = RelativeOrderDto.After };

                // Recording the child id on the shot links the two, and later shot edits find the
                // assist through its ParentId.
                shot.AddChildAction(@event.GameActionId);
                bs.InsertStatistic(new AssistStatistic(@event.GameActionId, shot.TeamId, @event.PlayerId, shot.Time, shot.Id), relativePosition);
            });
        }

        private void ApplyEvent(AssistEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.EditStatistic<AssistStatistic>(@event.GameActionId, s =>
            {
                // The assist's team is re-read from its parent shot on every edit, so it cannot
                // drift from the shot.
                var relatedShot = bs.GetStatistic<ShotStatistic>(s.ParentId);
                s.PlayerId = @event.PlayerId;
                s.TeamId = relatedShot.TeamId;
            }));
        }

        private void ApplyEvent(BlockRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // The field goal is used without a null check, so a block needs its field goal to
                // be registered first.
                var relatedFieldGoalStatistic = bs.GetStatistic<FieldGoalStatistic>(@event.FieldGoalId);
                relatedFieldGoalStatistic.AddChildAction(@event.GameActionId);

                // The block is credited to the opponent of the shooting team, and it keeps a
                // reference to the field goal it blocked.
                var statistic = new BlockStatistic(@event.GameActionId, relatedFieldGoalStatistic.TeamId.Opponent(), @event.PlayerId, relatedFieldGoalStatistic);
                var relativePosition = new GameActionRelativePositionDto { GameActionId = relatedFieldGoalStatistic.Id, Order = RelativeOrderDto.After };

                bs.InsertStatistic(statistic, relativePosition);
            });
        }

        private void ApplyEvent(BlockEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<BlockStatistic>(@event.GameActionId, s => { s.PlayerId = @event.PlayerId; });
            });
        }

        /// <summary>
        /// Inserts a rebound after its shot, marked offensive when the rebounding team also took
        /// the shot.
        /// </summary>
        private void ApplyEvent(ReboundRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var shot = bs.GetShotStatistic(@event.ShotId);

                var isOffensive = shot.TeamId == @event.TeamId;

                var relativePosition = new GameActionRelativePositionDto { GameActionId = @event.ShotId, Order = RelativeOrderDto.After };
                // When the statistic right after the shot is a block of this same shot, the
                // rebound goes after the block, which gives the order shot, block, rebound.
                var blockStatistic = bs.GetNextStatistic(@event.ShotId) as BlockStatistic;
                if (blockStatistic != null && blockStatistic.ParentId == shot.Id)
                {
                    relativePosition.GameActionId = blockStatistic.Id;
                }

                var time = new GameTime(@event.GameTime, bs.GameRules);

                var statistic = new ReboundStatistic(@event.GameActionId, @event.TeamId, @event.PlayerId, time, isOffensive, shot.Id, @event.IsDeadBall);

                bs.InsertStatistic(statistic, relativePosition);
                // The child link is recorded after the insert. Like the block handler, this needs
                // the shot to exist.
                shot.AddChildAction(@event.GameActionId);
            });
        }

        private void ApplyEvent(ReboundEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<ReboundStatistic>(@event.GameActionId, s =>
                {
                    // Offensive status is recomputed from the shot named in the event, which can
                    // differ from the one the rebound was first attached to.
                    var shot = bs.GetShotStatistic(@event.ShotId);

                    s.IsOffensive = shot.TeamId == @event.TeamId;
                    s.TeamId = @event.TeamId;
                    s.PlayerId = @event.PlayerId;
                    s.Time = new GameTime(@event.GameTime, bs.GameRules);
                    s.IsDeadBall = @event.IsDeadBall;
                });
            });
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Free throws carry their player, result and scoring flags at registration, unlike
                // field goals.
                bs.AddStatistic(new FreeThrowStatistic(@event.GameActionId, @event.TeamId, @event.PlayerId, new GameTime(@event.GameTime, bs.GameRules), @event.Succeeded, @event.SecondChancePoints, @event.PointsFromTurnover, @event.IsFastBreak));
            });
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // PlayerId.Value requires the event to carry a player id; a null id throws
                // InvalidOperationException.
                bs.InsertStatistic(new FreeThrowStatistic(@event.GameActionId, @event.TeamId, @event.PlayerId.Value, new GameTime(@event.GameTime, bs.GameRules), @event.Succeeded, @event.SecondChancePoints, @event.PointsFromTurnover, @event.IsFastBreak), @event.Position);
            });
        }

        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<FreeThrowStatistic>(@event.GameActionId, s =>
                {
                    s.IsMade = @event.Succeeded;
                    s.TeamId = @event.TeamId;
                    s.PlayerId = @event.PlayerId;
                    s.Time = new GameTime(@event.GameTime, bs.GameRules);
                    s.IsFastBreak = @event.IsFastBreak;
                    // As with field goals, a null scoring flag keeps the current value.
                    if (@event.SecondChancePoints != null)
                    {
                        s.IsSecondChancePoints = @event.SecondChancePoints.Value;
                    }
                    if (@event.PointsFromTurnover != null)
                    {
                        s.IsPointFromTurnover = @event.PointsFromTurnover.Value;
                    }
                });
            });
        }

        /// <summary>
        /// Changes only the made/missed result, leaving team, player and time as they are.
        /// </summary>
        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<FreeThrowStatistic>(@event.GameActionId, s =>
                {
                    s.IsMade = @event.Succeeded;
                });
            });
        }

        /// <summary>
        /// Records an automatic rebound after a free throw as a child statistic with no player, for
        /// the free-throw team, at the free throw's time, offensive and not a dead ball.
        /// </summary>
        private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var freeThrow = bs.GetStatistic<FreeThrowStatistic>(@event.FreeThrowId);

                bs.AddChildStatistic(freeThrow.Id, new ReboundStatistic(@event.GameActionId, freeThrow.TeamId, null, freeThrow.Time, true, freeThrow.Id, false));
            });
        }

        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Fouls start without a player. FoulAllocated assigns one later, and the foul type
                // is parsed into the record through SetFoulType.
                var foul = new FoulStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules));
                foul.SetFoulType(@event.FoulType);
                bs.AddStatistic(foul);
            });
        }

        private void ApplyEvent(FoulAllocatedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Only the foul's player changes here. A turnover already created from this foul
                // keeps its earlier player until a FoulEdited event arrives.
                bs.EditStatistic<FoulStatistic>(@event.GameActionId, s => { s.PlayerId = @event.PlayerId; });
            });
        }

        private void ApplyEvent(FoulTypeAssignedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<FoulStatistic>(@event.GameActionId, s => { s.SetFoulType(@event.FoulType); });
            });
        }

        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Inserted fouls carry their player and are placed at the given position.
                var foul = new FoulStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules))
                {
                    PlayerId = @event.PlayerId
                };
                foul.SetFoulType(@event.FoulType);
                bs.InsertStatistic(foul, @event.Position);
            });
        }

        private void ApplyEvent(FoulEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Updates the foul and keeps its foul-on record on the opposing team at the same
                // time.
                bs.EditStatistic<FoulStatistic>(@event.GameActionId, s =>
                {
                    s.TeamId = @event.TeamId;
                    s.PlayerId = @event.PlayerId;
                    s.Time = new GameTime(@event.GameTime, bs.GameRules);
                    s.SetFoulType(@event.FoulType);
                    var relatedFoulOn = bs.GetStatisticByParentId<FoulOnStatistic>(s.Id);
                    if (relatedFoulOn == null)
                    {
                        // This return leaves only the edit callback. The search for a linked
                        // offensive-foul turnover below still runs when there is no foul-on.
                        return;
                    }
                    relatedFoulOn.TeamId = s.TeamId.Opponent();
                    relatedFoulOn.Time = s.Time;
                });

                // An offensive foul may have created a turnover that points back to it through
                // FoulId, and that turnover takes the foul's new team, player and time.
                var relatedOffensiveFoulTurnOver = bs.FindStatistic<TurnoverStatistic>(t => t.FoulId != null && t.FoulId == @event.GameActionId)
                    .FirstOrDefault();
                if (relatedOffensiveFoulTurnOver != null)
                {
                    bs.EditStatistic<TurnoverStatistic>(relatedOffensiveFoulTurnOver.Id, s =>
                    {
                        s.TeamId = @event.TeamId;
                        s.PlayerId = @event.PlayerId;
                        s.Time = new GameTime(@event.GameTime, bs.GameRules);
                    });
                }
            });
        }

        private void ApplyEvent(FoulOnRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Records the player who was fouled as a child of the foul, on the opposing team
                // and at the foul's time.
                var foul = bs.GetStatistic<FoulStatistic>(@event.FoulId);
                foul.AddChildAction(@event.GameActionId);
                bs.AddChildStatistic(foul.Id, new FoulOnStatistic(@event.GameActionId, foul.TeamId.Opponent(), @event.PlayerId, foul.Time, foul.Id));
            });
        }

        private void ApplyEvent(FoulOnEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<FoulOnStatistic>(@event.GameActionId, s =>
                {
                    s.PlayerId = @event.PlayerId;
                });
            });
        }

        /// <summary>
        /// Creates the turnover that follows an offensive foul. The fouler's team, time and player
        /// at this moment are copied into it, and FoulId keeps the link used by the FoulEdited
        /// handler.
        /// </summary>
        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var foul = bs.GetStatistic<FoulStatistic>(@event.FoulId);
                foul.AddChildAction(@event.GameActionId);
                bs.AddStatistic(new TurnoverStatistic(@event.GameActionId, foul.TeamId, foul.Time, foul.Id)
                {
                    PlayerId = foul.PlayerId
                });
            });
        }

        /// <summary>
        /// A double foul creates a second foul for the opponent of the first foul's team, at the
        /// same time and with the same foul type, charged to the person named in the event.
        /// </summary>
        private void ApplyEvent(FoulDoubleRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var foul = bs.GetStatistic<FoulStatistic>(@event.FirstFoulId);
                var secondFoul = new FoulStatistic(@event.GameActionId, foul.TeamId.Opponent(), foul.Time)
                {
                    PlayerId = @event.PersonId,
                };
                secondFoul.SetFoulType(foul.FoulType);
                bs.AddStatistic(secondFoul);
            });
        }

        private void ApplyEvent(TurnoverRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Turnovers start without a player, and TurnoverAllocated assigns one later.
                bs.AddStatistic(new TurnoverStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules)));
            });
        }

        private void ApplyEvent(TurnoverAllocatedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<TurnoverStatistic>(@event.GameActionId, s => { s.PlayerId = @event.PlayerId; });
            });
        }

        private void ApplyEvent(TurnoverEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Updates the turnover and keeps any steal on the opposing team at the same time.
                bs.EditStatistic<TurnoverStatistic>(@event.GameActionId, turnover =>
                {
                    turnover.TeamId = @event.TeamId;
                    turnover.PlayerId = @event.PlayerId;
                    turnover.Time = new GameTime(@event.GameTime, bs.GameRules);
                    var relatedSteal = bs.GetStatisticByParentId<StealStatistic>(turnover.Id);
                    if (relatedSteal == null)
                    {
                        // A turnover with no steal needs no further changes.
                        return;
                    }
                    relatedSteal.Time = turnover.Time;
                    relatedSteal.TeamId = turnover.TeamId.Opponent();
                });
            });
        }

        private void ApplyEvent(TurnoverInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Inserted turnovers carry their player and are placed at the given position.
                bs.InsertStatistic(new TurnoverStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules))
                {
                    PlayerId = @event.PlayerId,
                }, @event.Position);
            });
        }

        private void ApplyEvent(StealRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // A steal is recorded as a child of its turnover and credited to the opponent of
                // the team that lost the ball. The turnover must already exist.
                var turnover = bs.GetStatistic<TurnoverStatistic>(@event.TurnoverId);
                turnover.AddChildAction(@event.GameActionId);
                bs.AddChildStatistic(turnover.Id, new StealStatistic(@event.GameActionId, turnover.TeamId.Opponent(), @event.PlayerId, turnover.Time, turnover.Id));
            });
        }

        private void ApplyEvent(StealEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Only the stealing player changes, and team and time stay tied to the turnover.
                bs.EditStatistic<StealStatistic>(@event.GameActionId, s => { s.PlayerId = @event.PlayerId; });
            });
        }

        private void ApplyEvent(StartingFiveUpdatedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Both teams' starting fives are set together.
                bs.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive);
            });
        }

        private void ApplyEvent(StartingFiveEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Edits replace both starting fives in full, the same way an update does.
                bs.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive);
            });
        }

        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            // Sets license options directly on the fixture value, without taking its lock.
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.LicenseOptions = @event.Options;
        }

        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Every player substitution in the group shares one game time and the group id,
                // and each is inserted at the event's position.
                var time = new GameTime(@event.GameTime, bs.GameRules);
                foreach (var playerSubstitutionDto in @event.PlayerSubstitutions)
                {
                    bs.InsertStatistic(new SubstitutionStatistic(playerSubstitutionDto, @event.TeamId, time, @event.SubstitutionGroupId), @event.Position);
                }
            });
        }

        private void ApplyEvent(SubstitutionsInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Team1 substitutions are inserted before Team2's, all at the same position and
                // time.
                var time = new GameTime(@event.GameTime, bs.GameRules);
                foreach (var playerSubstitutionDto in @event.Team1PlayerSubstitutions)
                {
                    bs.InsertStatistic(new SubstitutionStatistic(playerSubstitutionDto, TeamIdDto.Team1, time, @event.SubstitutionGroupId), @event.Position);
                }

                foreach (var playerSubstitutionDto in @event.Team2PlayerSubstitutions)
                {
                    bs.InsertStatistic(new SubstitutionStatistic(playerSubstitutionDto, TeamIdDto.Team2, time, @event.SubstitutionGroupId), @event.Position);
                }
            });
        }

        /// <summary>
        /// Moves a statistic to a new game-clock time while keeping its period. For example, a Q3
        /// statistic with a new clock of 04:30 becomes Q3 04:30.
        /// </summary>
        private void ApplyEvent(GameActionTimeModifiedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var statistic = bs.GetStatistic<BoxScoreStatistic>(@event.GameActionId);
                // An unknown action id leaves the state unchanged.
                if (statistic != null)
                {
                    var noramlizedPeriod = new PeriodTime(statistic.Time.PeriodTime.Period.Number, statistic.Time.PeriodTime.Period.IsOvertime, @event.GameClockTime);
                    var normalizedNewGameTime = new GameTime(noramlizedPeriod, bs.GameRules);
                    statistic.Time = normalizedNewGameTime;
                    
                }
            });
        }

        private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        {
            // Group edits go straight to the shared substitution edit routine, including any
            // modified substitutions.
            ApplySubstitutionsEdit(@event.FixtureId, @event.TeamId, @event.GameTime, @event.AddedSubstitutions, @event.ModifiedSubstitutions, @event.DeletedSubstitutionIds, @event.SubstitutionGroupId);
        }

        /// <summary>
        /// Applies one team's substitution changes under a single lock, in this order: add, modify,
        /// delete. Every substitution touched takes the group's time and team.
        /// </summary>
        private void ApplySubstitutionsEdit(string fixtureId, TeamIdDto teamId, GameActionTimeInfoDto gameTime, PlayerSubstitutionDto[] addedSubs, PlayerSubstitutionDto[] modifiedSubs, int[] removedSubIds, Guid substitutionGroupId)
        {
            UpdateBoxScore(fixtureId, bs =>
            {
                var subsTime = new GameTime(gameTime, bs.GameRules);
                foreach (var playerSubstitutionDto in addedSubs)
                {
                    // New substitutions are positioned relative to the group through
                    // GetSubsGroupId rather than by an explicit position from the event.
                    bs.InsertStatistic(new SubstitutionStatistic(playerSubstitutionDto, teamId, subsTime, substitutionGroupId), bs.GetSubsGroupId(substitutionGroupId));
                }
                foreach (var playerSub in modifiedSubs)
                {
                    bs.EditStatistic<SubstitutionStatistic>(playerSub.SubstitutionId, s =>
                    {
                        s.Time = subsTime;
                        s.TeamId = teamId;
                        s.Substitution = playerSub;
                    });
                }
                foreach (var id in removedSubIds)
                {
                    bs.DeleteStatistic(id);
                }
            });
        }

        /// <summary>
        /// Edits both teams' substitutions, each team under its own lock call. Empty modified lists
        /// are passed, so this handler only adds and deletes. The team with added substitutions,
        /// checked on Team1, is processed first.
        /// </summary>
        private void ApplyEvent(SubstitutionsEditedEventDto @event)
        {
            if (@event.Team1AddedSubstitutions.Any())
            {
                ApplySubstitutionsEdit(@event.FixtureId, TeamIdDto.Team1, @event.GameTime, @event.Team1AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team1DeletedSubstitutionIds, @event.SubstitutionGroupId);
                ApplySubstitutionsEdit(@event.FixtureId, TeamIdDto.Team2, @event.GameTime, @event.Team2AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team2DeletedSubstitutionIds, @event.SubstitutionGroupId);
            }
            else
            {
                ApplySubstitutionsEdit(@event.FixtureId, TeamIdDto.Team2, @event.GameTime, @event.Team2AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team2DeletedSubstitutionIds, @event.SubstitutionGroupId);
                ApplySubstitutionsEdit(@event.FixtureId, TeamIdDto.Team1, @event.GameTime, @event.Team1AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team1DeletedSubstitutionIds, @event.SubstitutionGroupId);                
            }
        }

        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Each player substitution becomes its own appended statistic, sharing the group's
                // time and id.
                var time = new GameTime(@event.GameTime, bs.GameRules);
                foreach (var playerSubstitution in @event.PlayerSubstitutions)
                {
                    bs.AddStatistic(new SubstitutionStatistic(playerSubstitution, @event.TeamId, time, @event.SubstitutionGroupId));
                }
            });
        }

        private void ApplyEvent(SubstitutionsRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var time = new GameTime(@event.GameTime, bs.GameRules);
                foreach (var playerSubstitution in @event.Team1PlayerSubstitutions)
                {
                    // Team1 substitutions are appended before Team2's, all sharing one time.
                    bs.AddStatistic(new SubstitutionStatistic(playerSubstitution, TeamIdDto.Team1, time, @event.SubstitutionGroupId));
                }

                foreach (var playerSubstitution in @event.Team2PlayerSubstitutions)
                {
                    bs.AddStatistic(new SubstitutionStatistic(playerSubstitution, TeamIdDto.Team2, time, @event.SubstitutionGroupId));
                }
            });
        }

        /// <summary>
        /// No extra work after a rebootstrap, since the state rebuilt from the event stream is used
        /// as it stands.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, BoxScoreValue aggregatedValue)
        {
        }

        /// <summary>
        /// Takes the fixture id from the event and forwards it to the id-based overload.
        /// </summary>
        private void UpdateBoxScore(QuadeTra.LiveStats.DataContracts.Events.Event @event, Action<BoxScoreValue> updater)
        {
            UpdateBoxScore(@event.FixtureId, updater);
        }

        /// <summary>
        /// Every lambda-based update runs under the lock on the fixture's value. Readers take the
        /// same lock, so they never see a half-applied event.
        /// </summary>
        private void UpdateBoxScore(string fixtureId, Action<BoxScoreValue> updater)
        {
            var boxScore = GetOrCreateAggregatedValue(fixtureId);
            lock (boxScore)
            {
                updater(boxScore);
            }
        }

        private void ApplyEvent(TimeoutEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Timeout edits change only the team, and the time is left as it was.
                bs.EditStatistic<TimeoutStatistic>(@event.GameActionId, t =>
                {
                    t.TeamId = @event.TeamId;
                });
            });
        }

        private void ApplyEvent(TimeoutInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Timeouts are converted to game time under the current rules and placed at the
                // given position.
                bs.InsertStatistic(new TimeoutStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules)), @event.Position);
            });
        }

        private void ApplyEvent(TimeoutRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.AddStatistic(new TimeoutStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules)));
            });
        }

        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // Jump-ball records carry no team (TeamIdDto.None).
                bs.AddStatistic(new JumpBallStatistic(@event.GameActionId, TeamIdDto.None, new GameTime(@event.GameTime, bs.GameRules)));
            });
        }

        private void ApplyEvent(JumpBallRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.AddStatistic(new JumpBallStatistic(@event.GameActionId, TeamIdDto.None, new GameTime(@event.GameTime, bs.GameRules)));
            });
        }

        private void ApplyEvent(JumpBallRecoveredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // A recovered jump ball adds two records, one for the won id and one for the lost
                // id, both at the event's time and with no team.
                bs.AddStatistic(new JumpBallStatistic(@event.JumpBallWonId, TeamIdDto.None, new GameTime(@event.GameTime, bs.GameRules)));
                bs.AddStatistic(new JumpBallStatistic(@event.JumpBallLostId, TeamIdDto.None, new GameTime(@event.GameTime, bs.GameRules)));
            });
        }

        private void ApplyEvent(JumpBallSituationEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<JumpBallStatistic>(@event.GameActionId, t =>
                {
                    // Only the time of a jump-ball situation can be edited.
                    t.Time = new GameTime(@event.GameTime,bs.GameRules);
                });
            });
        }

        private void ApplyEvent(PeriodStartedEventDto @event)
        {
            // Adds the period to the list that GetBoxScoreWithPeriodBoxScores uses to build
            // per-period box scores. This runs without taking the fixture lock.
            var boxScore = GetOrCreateAggregatedValue(@event.FixtureId);
            boxScore.AddPeriod(@event.Period);
        }

        private void ApplyEvent(GameActionsMovedEventDto @event)
        {
            var boxScore = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (boxScore)
            {
                // Moves the listed game actions so they follow the target action in the statistic
                // order. The move runs under the fixture lock.
                boxScore.MoveGameActions(@event.TargetEventIdToInsertAfter, @event.GameEventIds);
            }
        }
    }
}
