/*
 * Builds per-fixture basketball box scores from a stream of game event DTOs and returns them on
 * demand. Each registered event type goes to an ApplyEvent overload, and most of these change the
 * fixture's BoxScoreValue inside UpdateBoxScore, under a lock on that value. A read takes the same
 * lock, filters the stored statistics by match time or by substitution ids, and applies each one
 * to a fresh BoxScore. It then asks the players-on-court aggregator for on-court intervals, uses
 * the score aggregator to turn each interval into plus-minus, sets playing time, and finishes with
 * CompleteCalculations. GameTime values are built from the rules held in the value when each event
 * arrives, so rules events affect only later events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.DataContracts.Events;
using TurnoverStatistic = QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics.TurnoverStatistic;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore
{
    /// <summary>
    /// Holds one BoxScoreValue per fixture, which the base class creates through
    /// GetOrCreateAggregatedValue, and answers IBoxScoreProvider queries from it. The value is used
    /// as the lock object by the event updates and by the queries.
    /// </summary>
    public class BoxScoreReadModelAggregator : AltavelReadModelAggregator<BoxScoreValue>, IBoxScoreProvider
    {
        /// <summary>
        /// Queried once per on-court interval in CalculateTimeRelatedPlayerStats to get the score
        /// change between two action ids.
        /// </summary>
        private readonly ScoreReadModelAggregator scoreAggregator;
        /// <summary>
        /// Supplies on-court intervals and the action ids that bound a time range, which feed
        /// playing time and plus-minus.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator playersOnCourtAggregator;

        /// <summary>
        /// Each Register call binds one event DTO type to the ApplyEvent overload that takes that
        /// type, chosen by overload resolution. An event type left out here is never folded into
        /// the box score.
        /// </summary>
        public BoxScoreReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber, ScoreReadModelAggregator scoreAggregator, PlayersOnCourtReadModelAggregator playersOnCourtAggregator)
            : base(eventStreamSubscriber)
        {
            this.scoreAggregator = scoreAggregator;
            this.playersOnCourtAggregator = playersOnCourtAggregator;
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);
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
            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StartingFiveEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockStoppedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockAdjustedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Passing a null range makes the overload below run from match time zero to the latest
        /// known game time.
        /// </summary>
        public Model.BoxScore GetBoxScore(string fixtureId)
        {
            return GetBoxScore(fixtureId, null);
        }

        /// <summary>
        /// Builds a box score for a match-time window; a null range, or a null end of it, falls
        /// back to the start of the match or to the latest known time. The whole build runs under
        /// the fixture lock, so no event update can change the value partway through.
        /// </summary>
        public Model.BoxScore GetBoxScore(string fixtureId, MatchTimeRange timeRange)
        {
            BoxScoreValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            lock (aggregatedValue)
            {
                // Until the value reports ready, the caller gets a box score holding only the two
                // rosters, with no statistics and no time-related values.
                if (!aggregatedValue.IsMessageReady)
                {
                    return new Model.BoxScore(aggregatedValue.Team1Players, aggregatedValue.Team2Players);
                }

                // Period-relative times become absolute match times using the current game rules.
                // A missing From means the match start (zero), and a missing To means the latest
                // known match time.
                TimeSpan fromMatchTime = timeRange?.From?.CalculateMatchTime(aggregatedValue.GameRules) ?? TimeSpan.Zero;
                TimeSpan toMatchTime = timeRange?.To?.CalculateMatchTime(aggregatedValue.GameRules) ?? aggregatedValue.GetLatestKnownGameTime().MatchTime;
                var boxScore = new Model.BoxScore(aggregatedValue.Team1Players, aggregatedValue.Team2Players);
                // Each statistic in the window adds its own contribution to the new box score
                // through Apply.
                foreach (BoxScoreStatistic stat in aggregatedValue.Filter(fromMatchTime, toMatchTime))
                {
                    stat.Apply(boxScore);
                }

                // The players-on-court query takes period-relative times, not match times. From
                // stays null when not given, and To defaults to the latest known period time so
                // both queries end at the same moment.
                var playingStatsTimeRange = new MatchTimeRange
                {
                    From = timeRange?.From,
                    To = timeRange?.To ?? aggregatedValue.GetLatestKnownGameTime().PeriodTime
                };
                // PlayerStats is indexed by team id; both Team1 and Team2 entries are read
                // straight after this call.
                PlayingStats playingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, playingStatsTimeRange);
                // ActionIdFrom and ActionIdTo bound any interval that is open at either end of the
                // range, so plus-minus is measured only inside the window.
                CalculateTimeRelatedPlayerStats(
                    fixtureId,
                    playingStats.PlayerStats[TeamIdDto.Team1],
                    boxScore.Team1BoxScore,
                    playingStats.ActionIdFrom,
                    playingStats.ActionIdTo);
                CalculateTimeRelatedPlayerStats(
                    fixtureId,
                    playingStats.PlayerStats[TeamIdDto.Team2],
                    boxScore.Team2BoxScore,
                    playingStats.ActionIdFrom,
                    playingStats.ActionIdTo);
                // Runs last, after counting statistics, playing time and plus-minus have all been
                // written, and uses the fixture's efficiency calculator.
                boxScore.CompleteCalculations(aggregatedValue.EfficiencyCalculator);
                return boxScore;
            }
        }

        /// <summary>
        /// Builds a box score between two substitution statistics, given by id; a null id leaves
        /// that end open. The stat filter uses the ids themselves, while the playing-time window
        /// uses the game times of those substitutions.
        /// </summary>
        public Model.BoxScore GetBoxScore(string fixtureId, int? fromSubstitutionId, int? toSubstitutionId)
        {
            BoxScoreValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            lock (aggregatedValue)
            {
                if (!aggregatedValue.IsMessageReady)
                {
                    return new Model.BoxScore(aggregatedValue.Team1Players, aggregatedValue.Team2Players);
                }

                // Each given id must resolve to a SubstitutionStatistic; any other statistic type
                // makes the `as` cast yield null and an ArgumentException is thrown naming the bad
                // parameter.
                SubstitutionStatistic fromSubstitution = null;
                if (fromSubstitutionId != null)
                {
                    fromSubstitution = aggregatedValue.GetStatistic<BoxScoreStatistic>(fromSubstitutionId.Value) as SubstitutionStatistic;
                    if (fromSubstitution == null)
                    {
                        throw new ArgumentException("Provided argument is not a substitution", nameof(fromSubstitutionId));
                    }
                }

                SubstitutionStatistic toSubstitution = null;
                if (toSubstitutionId != null)
                {
                    toSubstitution = aggregatedValue.GetStatistic<BoxScoreStatistic>(toSubstitutionId.Value) as SubstitutionStatistic;
                    if (toSubstitution == null)
                    {
                        throw new ArgumentException("Provided argument is not a substitution", nameof(toSubstitutionId));
                    }
                }

                // Filter takes the nullable ids directly, so a null bound is passed through to it
                // unchanged.
                IEnumerable<BoxScoreStatistic> stats = aggregatedValue.Filter(fromSubstitutionId, toSubstitutionId);
                var boxScore = new Model.BoxScore(aggregatedValue.Team1Players, aggregatedValue.Team2Players);
                foreach (BoxScoreStatistic stat in stats)
                {
                    stat.Apply(boxScore);
                }

                // The open start falls back to the match start time for the current rules, and the
                // open end falls back to the latest known game time. These times then bound the
                // on-court query.
                GameTime fromGameTime = fromSubstitution?.Time ?? GameTime.GetMatchStartTime(aggregatedValue.GameRules);
                GameTime toGameTime = toSubstitution?.Time ?? aggregatedValue.GetLatestKnownGameTime();
                // Only the period-relative part of each GameTime is passed to the players-on-court
                // aggregator.
                var timeRange = new MatchTimeRange
                {
                    From = fromGameTime.PeriodTime,
                    To = toGameTime.PeriodTime
                };
                PlayingStats playingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, timeRange);
                CalculateTimeRelatedPlayerStats(
                    fixtureId,
                    playingStats.PlayerStats[TeamIdDto.Team1],
                    boxScore.Team1BoxScore,
                    playingStats.ActionIdFrom,
                    playingStats.ActionIdTo);
                CalculateTimeRelatedPlayerStats(
                    fixtureId,
                    playingStats.PlayerStats[TeamIdDto.Team2],
                    boxScore.Team2BoxScore,
                    playingStats.ActionIdFrom,
                    playingStats.ActionIdTo);
                boxScore.CompleteCalculations(aggregatedValue.EfficiencyCalculator);
                return boxScore;
            }
        }

        /// <summary>
        /// Reads the latest known game time under the fixture lock so it cannot be read while an
        /// event is being applied.
        /// </summary>
        public GameTime GetLatestKnownGameTime(string fixtureId)
        {
            BoxScoreValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            lock (aggregatedValue)
            {
                return aggregatedValue.GetLatestKnownGameTime();
            }
        }

        /// <summary>
        /// Same flow as the match-time GetBoxScore, but it produces an AdvancedBoxScore with a
        /// Total box score plus one box score per period. combineOvertimesToOne is handed to the
        /// AdvancedBoxScore constructor. Each period box score gets its own on-court query clipped
        /// to that period.
        /// </summary>
        public AdvancedBoxScore GetAdvancedBoxScore(string fixtureId, MatchTimeRange timeRange, bool combineOvertimesToOne)
        {
            BoxScoreValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            lock (aggregatedValue)
            {
                if (!aggregatedValue.IsMessageReady)
                {
                    // The not-ready result keeps the combineOvertimesToOne choice, so its shape
                    // matches the ready result.
                    return new AdvancedBoxScore(aggregatedValue.Team1Players, aggregatedValue.Team2Players, combineOvertimesToOne);
                }

                TimeSpan fromMatchTime = timeRange?.From?.CalculateMatchTime(aggregatedValue.GameRules) ?? TimeSpan.Zero;
                TimeSpan toMatchTime = timeRange?.To?.CalculateMatchTime(aggregatedValue.GameRules) ?? aggregatedValue.GetLatestKnownGameTime().MatchTime;
                var boxScore = new AdvancedBoxScore(aggregatedValue.Team1Players, aggregatedValue.Team2Players, combineOvertimesToOne);
                foreach (BoxScoreStatistic stat in aggregatedValue.Filter(fromMatchTime, toMatchTime))
                {
                    // Statistics go through ApplyStatistic on the advanced box score rather than
                    // through Apply on each statistic. Total and PeriodBoxScores are then finished
                    // separately below.
                    boxScore.ApplyStatistic(stat);
                }

                var playingStatsTimeRange = new MatchTimeRange
                {
                    From = timeRange?.From,
                    To = timeRange?.To ?? aggregatedValue.GetLatestKnownGameTime().PeriodTime
                };
                PlayingStats playingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, playingStatsTimeRange);
                // Totals use the full window, through the same playingStatsTimeRange as the plain
                // box score.
                CalculateTimeRelatedPlayerStats(
                    fixtureId,
                    playingStats.PlayerStats[TeamIdDto.Team1],
                    boxScore.Total.Team1BoxScore,
                    playingStats.ActionIdFrom,
                    playingStats.ActionIdTo);
                CalculateTimeRelatedPlayerStats(
                    fixtureId,
                    playingStats.PlayerStats[TeamIdDto.Team2],
                    boxScore.Total.Team2BoxScore,
                    playingStats.ActionIdFrom,
                    playingStats.ActionIdTo);

                // The total is completed before the per-period loop, and each period box score is
                // completed inside the loop.
                boxScore.Total.CompleteCalculations(aggregatedValue.EfficiencyCalculator);
                // playingStats is overwritten for each period. Example: a window from period 2 at
                // 5:00 to period 3 at 3:00, with 10-minute periods, queries period 2 from 5:00 to
                // 0:00 and period 3 from 10:00 to 3:00.
                foreach (KeyValuePair<Period, Model.BoxScore> pair in boxScore.PeriodBoxScores)
                {
                    // The full range is passed along, not the period alone, so the first and last
                    // periods are clipped to the window's ends.
                    MatchTimeRange matchTimeRange = CalculatePeriodTimeRange(playingStatsTimeRange, pair.Key, aggregatedValue.GameRules);
                    playingStats = playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, matchTimeRange);
                    Model.BoxScore periodBoxScore = pair.Value;
                    CalculateTimeRelatedPlayerStats(
                        fixtureId,
                        playingStats.PlayerStats[TeamIdDto.Team1],
                        periodBoxScore.Team1BoxScore,
                        playingStats.ActionIdFrom,
                        playingStats.ActionIdTo);
                    CalculateTimeRelatedPlayerStats(
                        fixtureId,
                        playingStats.PlayerStats[TeamIdDto.Team2],
                        periodBoxScore.Team2BoxScore,
                        playingStats.ActionIdFrom,
                        playingStats.ActionIdTo);
                    periodBoxScore.CompleteCalculations(aggregatedValue.EfficiencyCalculator);
                }

                return boxScore;
            }
        }

        /// <summary>
        /// Turns one period into a period-relative range inside the full window. The period clock
        /// counts down, so a period runs from its full length down to zero. A null period throws
        /// InvalidOperationException.
        /// </summary>
        private MatchTimeRange CalculatePeriodTimeRange(MatchTimeRange fullBoxScoreTimeRange, Period period, GameRulesInfoDto gameRules)
        {
            if (period == null)
            {
                throw new InvalidOperationException("Period is not specified");
            }

            // When the period is the window's starting period, it starts at the window's From
            // time. Otherwise it starts at the full length, taken as the overtime length when
            // period.IsOvertime is true. A null From never matches, so every period then starts at
            // full length.
            TimeSpan fromTime = period == fullBoxScoreTimeRange.From?.Period ? fullBoxScoreTimeRange.From.Time : gameRules.PeriodLength(period.IsOvertime);
            // When the period is the window's ending period, it ends at the window's To time.
            // Otherwise it runs to zero, the end of the period.
            TimeSpan toTime = period == fullBoxScoreTimeRange.To?.Period ? fullBoxScoreTimeRange.To.Time : TimeSpan.Zero;
            return new MatchTimeRange
            {
                From = new PeriodTime(period.Number, period.IsOvertime, fromTime),
                To = new PeriodTime(period.Number, period.IsOvertime, toTime)
            };
        }

        /// <summary>
        /// Sets PlayingTime and PlusMinus on each player's entry by assigning, not adding, so
        /// calling it again replaces the earlier values. Players with no entry in this team box
        /// score are skipped.
        /// </summary>
        private void CalculateTimeRelatedPlayerStats(
            string fixtureId,
            Player[] playersWithPlayingTimeStats,
            TeamEntry teamBoxScore,
            int? rangeStartActionId,
            int? rangeEndActionId)
        {
            foreach (Player player in playersWithPlayingTimeStats)
            {
                PlayerEntry playerEntry = teamBoxScore.GetPlayerBoxScoreEntry(player.Id);
                if (playerEntry == null)
                {
                    continue;
                }

                // Both totals start at zero, so a player with no on-court intervals gets zero
                // playing time and zero plus-minus.
                TimeSpan playingTime = TimeSpan.Zero;
                int teamRelatedPlusMinus = 0;
                foreach (PlayerOnCourtInterval interval in player.OnCourtIntervals)
                {
                    playingTime += interval.PlayingTime;
                    // An interval with no substitution at an end is clipped to the window's action
                    // id at that end, so an interval still open at the window's close is measured
                    // up to the window's end.
                    int? intervalStartActionId = interval.FromSubId ?? rangeStartActionId;
                    int? intervalEndActionId = interval.ToSubId ?? rangeEndActionId;
                    // The score aggregator returns the points each team scored between the two
                    // action ids.
                    Score intervalScoreChange = scoreAggregator.GetScoreChange(fixtureId, intervalStartActionId, intervalEndActionId);
                    // Plus-minus is the player's team's points minus the opponent's points.
                    // Example: a change of Team1 8 and Team2 5 adds +3 for a Team1 player and -3
                    // for a Team2 player.
                    teamRelatedPlusMinus += player.TeamId == TeamIdDto.Team1 ? intervalScoreChange.Team1Score - intervalScoreChange.Team2Score : intervalScoreChange.Team2Score - intervalScoreChange.Team1Score;
                }

                playerEntry.PlusMinus = teamRelatedPlusMinus;
                playerEntry.PlayingTime = playingTime;
            }
        }

        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            // Clears the fixture's stored data by calling Clear on its value.
            UpdateBoxScore(@event, bs => bs.Clear());
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto @event)
        {
            // Replaces one team's roster; box scores built later take their players from
            // Team1Players and Team2Players.
            UpdateBoxScore(@event, bs => bs.SetPlayers(@event.TeamId, @event.Players));
        }

        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            // Later GameTime objects are built with the rules set here. Statistics already stored
            // keep the times they were built with.
            UpdateBoxScore(@event, bs => bs.UpdateGameRules(@event.GameRules));
        }

        private void ApplyEvent(GameActionRemovedEventDto @event)
        {
            // Removes a statistic by its game action id.
            UpdateBoxScore(@event, bs => bs.DeleteStatistic(@event.GameActionId));
        }

        /// <summary>
        /// Only a field goal with this id is updated; any other action id finds nothing, and the
        /// event is then ignored.
        /// </summary>
        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                FieldGoalStatistic fieldGoalStatistic = bs.FindStatistic<FieldGoalStatistic>(s => s.Id == @event.GameActionId).FirstOrDefault();
                if (fieldGoalStatistic != null)
                {
                    // A shot counts as points in the paint when its area is InThePaint or
                    // UnderBasket, the same test every field-goal handler here uses.
                    fieldGoalStatistic.IsPointsInThePaint = @event.Location.Area.In(CourtAreaDto.InThePaint, CourtAreaDto.UnderBasket);
                    fieldGoalStatistic.IsThreePoints = @event.Location.Points == ScoringPointsDto.Three;
                }
            });
        }

        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            // A registered field goal is appended through AddStatistic with no player, who arrives
            // later through FieldGoalAllocatedToPlayerEventDto. Its fast-break flag comes from
            // FastBreakSuggested, which FieldGoalShotTypeAssignedEventDto can later replace.
            UpdateBoxScore(@event, bs => bs.AddStatistic(new FieldGoalStatistic(
                @event.GameActionId,
                @event.TeamId,
                new GameTime(@event.GameTime, bs.GameRules),
                @event.Location.Points == ScoringPointsDto.Three,
                @event.Succeeded,
                @event.Location.Area.In(CourtAreaDto.InThePaint, CourtAreaDto.UnderBasket),
                @event.SecondChancePoints,
                @event.FastBreakSuggested,
                @event.PointsFromTurnover)));
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            // Sets only the shooter; every other field is left as it was.
            UpdateBoxScore(@event, bs => bs.EditStatistic<FieldGoalStatistic>(@event.GameActionId, s => s.PlayerId = @event.PlayerId));
        }

        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event)
        {
            // A dunk is recorded only for ShotTypeDto.Dunk; any other shot type resets IsDunk to
            // false.
            UpdateBoxScore(@event, bs => bs.EditStatistic<FieldGoalStatistic>(@event.GameActionId, s =>
            {
                s.IsFastBreak = @event.IsFastBreak;
                s.IsDunk = @event.ShotType == ShotTypeDto.Dunk;
            }));
        }

        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            // Unlike registration, insertion carries the player, the confirmed IsFastBreak flag
            // and the shot type, and places the statistic at @event.Position instead of appending
            // it.
            UpdateBoxScore(@event, bs => bs.InsertStatistic(new FieldGoalStatistic(
                @event.GameActionId,
                @event.TeamId,
                new GameTime(@event.GameTime, bs.GameRules),
                @event.Location.Points == ScoringPointsDto.Three,
                @event.Succeeded,
                @event.Location.Area.In(CourtAreaDto.InThePaint, CourtAreaDto.UnderBasket),
                @event.SecondChancePoints,
                @event.IsFastBreak,
                @event.PointsFromTurnover,
                @event.PlayerId,
                @event.ShotType == ShotTypeDto.Dunk), @event.Position));
        }

        /// <summary>
        /// Rewrites the shot, then copies its time and team to the dependent assist and block,
        /// which are found by parent id, so those children stay in line with the edited shot.
        /// </summary>
        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.EditStatistic<FieldGoalStatistic>(@event.GameActionId, shot =>
            {
                shot.IsMade = @event.Succeeded;
                shot.IsThreePoints = @event.Location.Points == ScoringPointsDto.Three;
                shot.Time = new GameTime(@event.GameTime, bs.GameRules);
                shot.TeamId = @event.TeamId;
                shot.PlayerId = @event.PlayerId;
                shot.IsFastBreak = @event.IsFastBreak;
                shot.IsPointsInThePaint = @event.Location.Area.In(CourtAreaDto.InThePaint, CourtAreaDto.UnderBasket);
                shot.IsDunk = @event.ShotType == ShotTypeDto.Dunk;
                // A null nullable flag leaves the stored value as it is, rather than clearing it.
                if (@event.SecondChancePoints != null)
                {
                    shot.IsSecondChancePoints = @event.SecondChancePoints.Value;
                }

                if (@event.PointsFromTurnover != null)
                {
                    shot.IsPointFromTurnover = @event.PointsFromTurnover.Value;
                }

                // An assist belongs to the shooting team, so it takes the shot's team and time
                // unchanged.
                AssistStatistic assistStatistic = bs.GetStatisticByParentId<AssistStatistic>(shot.Id);
                if (assistStatistic != null)
                {
                    assistStatistic.Time = shot.Time;
                    assistStatistic.TeamId = shot.TeamId;
                }

                BlockStatistic blockStatistic = bs.GetStatisticByParentId<BlockStatistic>(shot.Id);
                // This return leaves the edit lambda only; the shot changes above are already
                // applied.
                if (blockStatistic == null)
                {
                    return;
                }

                blockStatistic.Time = shot.Time;
                // A block is credited to the defending side, so it takes the opponent of the
                // shot's team, and the edited shooter becomes the blocked player.
                blockStatistic.TeamId = shot.TeamId.Opponent();
                blockStatistic.BlockedPlayerId = @event.PlayerId;
            }));
        }

        /// <summary>
        /// The assist inherits team and time from its shot and stores the shot id as its parent,
        /// which is how FieldGoalEditedEventDto later finds it.
        /// </summary>
        private void ApplyEvent(AssistRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                ShotStatistic fieldGoal = bs.GetShotStatistic(@event.ShotId);
                // When no shot is found for ShotId, no assist is stored.
                if (fieldGoal == null)
                {
                    return;
                }

                // The assist is placed just before its shot in the statistic sequence.
                var relativePositionDto = new GameActionRelativePositionDto
                {
                    GameActionId = fieldGoal.Id,
                    Order = RelativeOrderDto.Before
                };
                bs.InsertStatistic(new AssistStatistic(@event.GameActionId, fieldGoal.TeamId, @event.PlayerId, fieldGoal.Time, fieldGoal.Id), relativePositionDto);
            });
        }

        private void ApplyEvent(AssistEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.EditStatistic<AssistStatistic>(@event.GameActionId, s =>
            {
                ShotStatistic shotStatistic = bs.GetStatistic<ShotStatistic>(s.ParentId);
                s.PlayerId = @event.PlayerId;
                s.TeamId = shotStatistic.TeamId;
            }));
        }

        /// <summary>
        /// The block is credited to the opponent of the shooting team, keeps a reference to the
        /// shot, and is placed just before it.
        /// </summary>
        private void ApplyEvent(BlockRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                FieldGoalStatistic shot = bs.GetStatistic<FieldGoalStatistic>(@event.FieldGoalId);
                var blockStatistic = new BlockStatistic(@event.GameActionId, shot.TeamId.Opponent(), @event.PlayerId, shot);
                var relativePositionDto = new GameActionRelativePositionDto
                {
                    GameActionId = shot.Id,
                    Order = RelativeOrderDto.Before
                };
                bs.InsertStatistic(blockStatistic, relativePositionDto);
            });
        }

        private void ApplyEvent(BlockEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.EditStatistic<BlockStatistic>(@event.GameActionId, s => s.PlayerId = @event.PlayerId));
        }

        /// <summary>
        /// A rebound counts as offensive when the rebounding team is the shooting team. Example: a
        /// Team1 miss taken by Team1 is offensive, and taken by Team2 it is defensive.
        /// </summary>
        private void ApplyEvent(ReboundRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                ShotStatistic shot = bs.GetShotStatistic(@event.ShotId);
                bool isOffensive = shot.TeamId == @event.TeamId;
                var relativePositionDto = new GameActionRelativePositionDto
                {
                    GameActionId = @event.ShotId,
                    Order = RelativeOrderDto.Before
                };
                // When the statistic GetNextStatistic returns for the shot is that shot's own
                // block, the rebound is anchored to the block instead of to the shot.
                if (bs.GetNextStatistic(@event.ShotId) is BlockStatistic blockStatistic && blockStatistic.ParentId == shot.Id)
                {
                    relativePositionDto.GameActionId = blockStatistic.Id;
                }

                // The rebound keeps its own event time rather than the shot's time.
                var time = new GameTime(@event.GameTime, bs.GameRules);
                var reboundStatistic = new ReboundStatistic(@event.GameActionId, @event.TeamId, @event.PlayerId, time, isOffensive, shot.Id);
                bs.InsertStatistic(reboundStatistic, relativePositionDto);
            });
        }

        private void ApplyEvent(ReboundEditedEventDto @event)
        {
            // The offensive flag is worked out again from the shot, so moving a rebound to the
            // other team flips it.
            UpdateBoxScore(@event, bs => bs.EditStatistic<ReboundStatistic>(@event.GameActionId, s =>
            {
                ShotStatistic shotStatistic = bs.GetShotStatistic(@event.ShotId);
                s.IsOffensive = shotStatistic.TeamId == @event.TeamId;
                s.TeamId = @event.TeamId;
                s.PlayerId = @event.PlayerId;
                s.Time = new GameTime(@event.GameTime, bs.GameRules);
            }));
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            // Appends a free throw, with its player, result and context flags known at
            // registration.
            UpdateBoxScore(
                @event,
                bs => bs.AddStatistic(new FreeThrowStatistic(@event.GameActionId, @event.TeamId, @event.PlayerId, new GameTime(@event.GameTime, bs.GameRules), @event.Succeeded, @event.SecondChancePoints, @event.PointsFromTurnover, @event.IsFastBreak)));
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            // Same statistic as registration, but placed at @event.Position.
            UpdateBoxScore(
                @event,
                bs => bs.InsertStatistic(new FreeThrowStatistic(@event.GameActionId, @event.TeamId, @event.PlayerId, new GameTime(@event.GameTime, bs.GameRules), @event.Succeeded, @event.SecondChancePoints, @event.PointsFromTurnover, @event.IsFastBreak), @event.Position));
        }

        /// <summary>
        /// Overwrites the free throw; as with field goals, null second-chance or from-turnover
        /// flags keep their stored values.
        /// </summary>
        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.EditStatistic<FreeThrowStatistic>(@event.GameActionId, s =>
            {
                s.IsMade = @event.Succeeded;
                s.TeamId = @event.TeamId;
                s.PlayerId = @event.PlayerId;
                s.Time = new GameTime(@event.GameTime, bs.GameRules);
                s.IsFastBreak = @event.IsFastBreak;
                if (@event.SecondChancePoints != null)
                {
                    s.IsSecondChancePoints = @event.SecondChancePoints.Value;
                }

                if (@event.PointsFromTurnover != null)
                {
                    s.IsPointFromTurnover = @event.PointsFromTurnover.Value;
                }
            }));
        }

        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            // Changes only the made or missed result.
            UpdateBoxScore(@event, bs => bs.EditStatistic<FreeThrowStatistic>(@event.GameActionId, ft => ft.IsMade = @event.Succeeded));
        }

        /// <summary>
        /// The automatic rebound is added as a child of its free throw. It takes the free throw's
        /// team and time, has no player, and is always marked offensive.
        /// </summary>
        private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                FreeThrowStatistic freeThrow = bs.GetStatistic<FreeThrowStatistic>(@event.FreeThrowId);
                bs.AddChildStatistic(freeThrow.Id, new ReboundStatistic(@event.GameActionId, freeThrow.TeamId, null, freeThrow.Time, true, freeThrow.Id));
            });
        }

        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                // The foul type is applied through SetFoulType rather than passed to the
                // constructor; registration sets no player.
                var foulStatistic = new FoulStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules));
                foulStatistic.SetFoulType(@event.FoulType);
                bs.AddStatistic(foulStatistic);
            });
        }

        private void ApplyEvent(FoulAllocatedEventDto @event)
        {
            // Sets only the fouling player.
            UpdateBoxScore(@event, bs => bs.EditStatistic<FoulStatistic>(@event.GameActionId, s => s.PlayerId = @event.PlayerId));
        }

        private void ApplyEvent(FoulTypeAssignedEventDto @event)
        {
            // Replaces the foul type through the same SetFoulType used at creation.
            UpdateBoxScore(@event, bs => bs.EditStatistic<FoulStatistic>(@event.GameActionId, s => s.SetFoulType(@event.FoulType)));
        }

        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            UpdateBoxScore(
                @event,
                bs =>
                {
                    // An inserted foul carries its player and is placed at @event.Position rather
                    // than appended.
                    var foulStatistic = new FoulStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules));
                    foulStatistic.PlayerId = @event.PlayerId;
                    foulStatistic.SetFoulType(@event.FoulType);

                    bs.InsertStatistic(foulStatistic, @event.Position);
                });
        }

        /// <summary>
        /// Rewrites the foul and then resyncs two dependents. The fouled-player statistic gets the
        /// opponent team and the foul's time. A turnover linked through FoulId gets the event's
        /// team, player and time.
        /// </summary>
        private void ApplyEvent(FoulEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                bs.EditStatistic<FoulStatistic>(@event.GameActionId, foul =>
                {
                    foul.TeamId = @event.TeamId;
                    foul.PlayerId = @event.PlayerId;
                    foul.Time = new GameTime(@event.GameTime, bs.GameRules);
                    foul.SetFoulType(@event.FoulType);

                    FoulOnStatistic foulOn = bs.GetStatisticByParentId<FoulOnStatistic>(foul.Id);
                    if (foulOn == null)
                    {
                        return;
                    }

                    foulOn.TeamId = foul.TeamId.Opponent();
                    foulOn.Time = foul.Time;
                });
                // The linked turnover is found by its FoulId, which only the offensive-foul
                // turnover handler sets.
                TurnoverStatistic turnover = bs.FindStatistic<TurnoverStatistic>(t => t.FoulId.HasValue && t.FoulId == @event.GameActionId).FirstOrDefault();
                if (turnover != null)
                {
                    bs.EditStatistic<TurnoverStatistic>(turnover.Id, s =>
                    {
                        s.TeamId = @event.TeamId;
                        s.PlayerId = @event.PlayerId;
                        s.Time = new GameTime(@event.GameTime, bs.GameRules);
                    });
                }
            });
        }

        /// <summary>
        /// The fouled-player statistic is a child of the foul, credited to the opponent of the
        /// fouling team, at the foul's time.
        /// </summary>
        private void ApplyEvent(FoulOnRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                FoulStatistic fs = bs.GetStatistic<FoulStatistic>(@event.FoulId);
                bs.AddChildStatistic(fs.Id, new FoulOnStatistic(@event.GameActionId, fs.TeamId.Opponent(), @event.PlayerId, fs.Time, fs.Id));
            });
        }

        /// <summary>
        /// Sets only the player who was fouled.
        /// </summary>
        private void ApplyEvent(FoulOnEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.EditStatistic<FoulOnStatistic>(@event.GameActionId, s => s.PlayerId = @event.PlayerId));
        }

        /// <summary>
        /// The turnover copies the foul's team, time and player as they are when this event is
        /// applied, and records the foul id. FoulEditedEventDto later relies on that id to update
        /// it.
        /// </summary>
        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                FoulStatistic foulStatistic = bs.GetStatistic<FoulStatistic>(@event.FoulId);
                bs.AddStatistic(new TurnoverStatistic(@event.GameActionId, foulStatistic.TeamId, foulStatistic.Time, foulStatistic.Id)
                {
                    PlayerId = foulStatistic.PlayerId
                });
            });
        }

        private void ApplyEvent(TurnoverRegisteredEventDto @event)
        {
            // A plain turnover has no FoulId and no player; the player arrives through
            // TurnoverAllocatedEventDto.
            UpdateBoxScore(@event, bs => bs.AddStatistic(new TurnoverStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules))));
        }

        private void ApplyEvent(TurnoverAllocatedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.EditStatistic<TurnoverStatistic>(@event.GameActionId, s => s.PlayerId = @event.PlayerId));
        }

        private void ApplyEvent(TurnoverInsertedEventDto @event)
        {
            // Inserted turnovers are placed at @event.Position and, like registered ones, start
            // without a player.
            UpdateBoxScore(@event, bs => bs.InsertStatistic(new TurnoverStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules)), @event.Position));
        }

        private void ApplyEvent(TurnoverEditedEventDto @event)
        {
            // After rewriting the turnover, its steal child is moved to the turnover's time and to
            // the opposing team.
            UpdateBoxScore(@event, bs => bs.EditStatistic<TurnoverStatistic>(@event.GameActionId, turnover =>
            {
                turnover.TeamId = @event.TeamId;
                turnover.PlayerId = @event.PlayerId;
                turnover.Time = new GameTime(@event.GameTime, bs.GameRules);
                StealStatistic steal = bs.GetStatisticByParentId<StealStatistic>(turnover.Id);
                if (steal == null)
                {
                    return;
                }

                steal.Time = turnover.Time;
                steal.TeamId = turnover.TeamId.Opponent();
            }));
        }

        /// <summary>
        /// A steal is a child of its turnover, credited to the opponent of the team that lost the
        /// ball, at the turnover's time.
        /// </summary>
        private void ApplyEvent(StealRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                TurnoverStatistic turnover = bs.GetStatistic<TurnoverStatistic>(@event.TurnoverId);
                bs.AddChildStatistic(turnover.Id, new StealStatistic(@event.GameActionId, turnover.TeamId.Opponent(), @event.PlayerId, turnover.Time, turnover.Id));
            });
        }

        private void ApplyEvent(StealEditedEventDto @event)
        {
            // Sets only the player credited with the steal.
            UpdateBoxScore(@event, bs => bs.EditStatistic<StealStatistic>(@event.GameActionId, s => s.PlayerId = @event.PlayerId));
        }

        private void ApplyEvent(StartingFiveUpdatedEventDto @event)
        {
            // Sets the starters for both teams in one call.
            UpdateBoxScore(@event, bs => bs.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive));
        }

        private void ApplyEvent(StartingFiveEditedEventDto @event)
        {
            // An edit is applied exactly like an update: both starting fives are replaced.
            UpdateBoxScore(@event, bs => bs.SetStarters(@event.Team1StartingFive, @event.Team2StartingFive));
        }

        /// <summary>
        /// Stores the license options directly on the fixture's value.
        /// </summary>
        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            BoxScoreValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.LicenseOptions = @event.Options;
        }

        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var time = new GameTime(@event.GameTime, bs.GameRules);
                foreach (PlayerSubstitutionDto substitution in @event.PlayerSubstitutions)
                {
                    bs.InsertStatistic(new SubstitutionStatistic(substitution.SubstitutionId, @event.TeamId, time), @event.Position);
                }
            });
        }

        /// <summary>
        /// Applies the group edit in three steps: added substitutions are appended, modified ones
        /// take the group's new time and team, and deleted ids are removed.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var subsTime = new GameTime(@event.GameTime, bs.GameRules);
                foreach (PlayerSubstitutionDto substitution in @event.AddedSubstitutions)
                {
                    bs.AddStatistic(new SubstitutionStatistic(substitution.SubstitutionId, @event.TeamId, subsTime));
                }

                foreach (PlayerSubstitutionDto substitution in @event.ModifiedSubstitutions)
                {
                    bs.EditStatistic<SubstitutionStatistic>(substitution.SubstitutionId, s =>
                    {
                        s.Time = subsTime;
                        s.TeamId = @event.TeamId;
                    });
                }

                foreach (int gaId in @event.DeletedSubstitutionIds)
                {
                    bs.DeleteStatistic(gaId);
                }
            });
        }

        /// <summary>
        /// Appends one statistic per substitution in the group, all sharing the group's time and
        /// team.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            UpdateBoxScore(@event, bs =>
            {
                var time = new GameTime(@event.GameTime, bs.GameRules);
                foreach (PlayerSubstitutionDto substitution in @event.PlayerSubstitutions)
                {
                    bs.AddStatistic(new SubstitutionStatistic(substitution.SubstitutionId, @event.TeamId, time));
                }
            });
        }

        /// <summary>
        /// Nothing extra is done for a fixture after a rebootstrap.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, BoxScoreValue aggregatedValue)
        {
        }

        /// <summary>
        /// Resolves the fixture's value and runs the change under a lock on that value, the same
        /// object the queries lock. A query therefore never reads a change that is only partly
        /// applied.
        /// </summary>
        private void UpdateBoxScore(EventDto @event, Action<BoxScoreValue> updater)
        {
            BoxScoreValue boxScore = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (boxScore)
            {
                updater(boxScore);
            }
        }

        private void ApplyEvent(TimeoutEditedEventDto @event)
        {
            // Changes only the team of a timeout.
            UpdateBoxScore(@event, bs => bs.EditStatistic<TimeoutStatistic>(@event.GameActionId, t => t.TeamId = @event.TeamId));
        }

        private void ApplyEvent(TimeoutInsertedEventDto @event)
        {
            UpdateBoxScore(@event, bs => bs.InsertStatistic(new TimeoutStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules)), @event.Position));
        }

        private void ApplyEvent(TimeoutRegisteredEventDto @event)
        {
            // Appends a timeout for the event's team, with its time built from the current rules.
            UpdateBoxScore(@event, bs => bs.AddStatistic(new TimeoutStatistic(@event.GameActionId, @event.TeamId, new GameTime(@event.GameTime, bs.GameRules))));
        }

        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        {
            // A jump ball belongs to neither team, so it is stored with TeamIdDto.Unspecified.
            UpdateBoxScore(@event, bs => bs.AddStatistic(new JumpBallStatistic(@event.GameActionId, TeamIdDto.Unspecified, new GameTime(@event.GameTime, bs.GameRules))));
        }

        /// <summary>
        /// Starting a period resets the game clock to the full period length, or to the overtime
        /// length for an overtime period, marks it not running, and stamps it with the event's UTC
        /// time.
        /// </summary>
        private void ApplyEvent(PeriodStartedEventDto @event)
        {
            BoxScoreValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
            aggregatedValue.SetCurrentPeriod(@event.Period);
            aggregatedValue.SetGameClock(@event.Period.IsOvertime ? aggregatedValue.GameRules.OverTimePeriodLength : aggregatedValue.GameRules.PeriodLength, @event.UtcEventTime, false);
        }

        private void ApplyEvent(ClockStartedEventDto @event)
        {
            // The clock state comes straight from the event; starting and stopping are treated the
            // same way.
            UpdateBoxScore(@event, bs => bs.SetGameClock(@event.ClockState.RemainingTime, @event.ClockState.TimeStampUtc, @event.ClockState.IsRunning));
        }

        private void ApplyEvent(ClockStoppedEventDto @event)
        {
            // Same update as starting, but with the stopped clock state the event reports.
            UpdateBoxScore(@event, bs => bs.SetGameClock(@event.ClockState.RemainingTime, @event.ClockState.TimeStampUtc, @event.ClockState.IsRunning));
        }

        private void ApplyEvent(ClockAdjustedEventDto @event)
        {
            // Only the clock state after the adjustment is used.
            UpdateBoxScore(@event, bs => bs.SetGameClock(@event.ClockStateAfterAdjustment.RemainingTime, @event.ClockStateAfterAdjustment.TimeStampUtc, @event.ClockStateAfterAdjustment.IsRunning));
        }
    }
}
