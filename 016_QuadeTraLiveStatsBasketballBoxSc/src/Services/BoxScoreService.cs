/*
 * Builds basketball box scores for a fixture by replaying its ordered statistics onto per-team
 * models, then adding playing time and derived figures. Each public entry point reads the game's
 * aggregated state and returns a roster-only box score while the game is rebootstrapping or has no
 * rules. Otherwise it fetches statistics for a time or substitution window and applies them in
 * order. Statistics that affect plus/minus are also credited to the players on court at that
 * statistic's id. On-court intervals from the same players-on-court aggregator then give playing
 * time before the box score completes its calculations. When a match finishes, each team's summed
 * playing time is checked against the expected total.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Instrumentation;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Services
{
    public sealed class BoxScoreService : IBoxScoreProvider
    {
        private readonly ILogger _logger = LoggerManager.GetLogger(typeof (BoxScoreService));
        private readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof (BoxScoreService), "-");

        /// <summary>
        /// Supplies both the players on court at a given statistic id, used for plus/minus, and the
        /// on-court intervals used for playing time.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator _playersOnCourtAggregator;
        /// <summary>
        /// Only whether this equals Altavan matters; it is passed as the flag to the
        /// players-on-court lookup.
        /// </summary>
        private readonly PlusMinusCalculationType _plusMinusCalculationType;
        private readonly IGameAggregator _gameAggregator;
        private readonly IStatisticsService _statisticService;

        public BoxScoreService(
            PlayersOnCourtReadModelAggregator playersOnCourtAggregator,
            PlusMinusCalculationType plusMinusCalculationType,
            IGameAggregator gameAggregator,
            IStatisticsService statisticService)
        {
            _playersOnCourtAggregator = playersOnCourtAggregator;
            _plusMinusCalculationType = plusMinusCalculationType;
            _gameAggregator = gameAggregator;
            _statisticService = statisticService;
            // From construction on, every match state change raised by the game aggregator reaches
            // HandleOnMatchStateChanged, which acts only on Finished.
            _gameAggregator.OnMatchStateChanged += HandleOnMatchStateChanged!;
        }

        public QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore GetBoxScore(string fixtureId)
        {
            return GetBoxScore(fixtureId, null);
        }

        public QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore GetBoxScore(string fixtureId, MatchTimeRange? timeRange)
        {
            // The using declaration stops the timer when the method returns, so early returns are
            // timed too.
            using var timer = Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false);

            var gameValue = _gameAggregator.GetAggregatedValue(fixtureId);

            var team1PlayerModels = gameValue.ActionLog.GetTeam(TeamIdDto.Team1).Players.ToList();
            var team2PlayerModels = gameValue.ActionLog.GetTeam(TeamIdDto.Team2).Players.ToList();

            // While the aggregate is rebuilding, or before game rules are known, no statistics are
            // applied: the result lists players but has no statistics, playing time or plus/minus.
            if (gameValue.IsRebootstrapping || gameValue.GameSetup.GameRules == null)
            {
                return new QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore(
                    team1PlayerModels,
                    team2PlayerModels);
            }
            // Open ends default to the minimum period time and the latest known game time.
            var from = timeRange?.From ?? PeriodTime.MinimumPeriodTime();
            var to = timeRange?.To ?? gameValue.GetLatestKnownGameTime();

            var boxScore = new QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore(
                team1PlayerModels,
                team2PlayerModels);

            var orderedStats = _statisticService.GetStatistics(fixtureId, from, to);
            // Statistics are applied before CompleteCalculations, which then fills playing time
            // and final figures on the populated box score.
            ApplyStats(fixtureId, boxScore, orderedStats);

            // Only the upper bound is resolved here; From stays null when no range was given and
            // is handed on as is.
            var fullBoxScoreTimeRange = new MatchTimeRange { From = timeRange?.From, To = to };

            CompleteCalculations(fixtureId, boxScore, fullBoxScoreTimeRange);

            return boxScore;
        }

        public QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore GetBoxScore(string fixtureId, int? fromSubstitutionId, int? toSubstitutionId)
        {
            using var timer = Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false);

            var gameValue = _gameAggregator.GetAggregatedValue(fixtureId);
            var team1PlayerModels = gameValue.ActionLog.GetTeam(TeamIdDto.Team1).Players.ToList();
            var team2PlayerModels = gameValue.ActionLog.GetTeam(TeamIdDto.Team2).Players.ToList();

            if (gameValue.IsRebootstrapping || gameValue.GameSetup.GameRules == null)
            {
                return new QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore(
                    team1PlayerModels,
                    team2PlayerModels);
            }

            SubstitutionStatistic? fromSub = null;
            SubstitutionStatistic? toSub = null;

            // The substitutions are looked up in this same result, so an id absent from it fails
            // as if it were not a substitution.
            var orderedStats = _statisticService.GetStatistics(fixtureId, fromSubstitutionId, toSubstitutionId);

            if (fromSubstitutionId.HasValue)
            {
                // SingleOrDefault throws if two statistics share the id; a match that is not a
                // SubstitutionStatistic becomes null through the as cast and is rejected below.
                fromSub = orderedStats.SingleOrDefault(x => (x.Id == fromSubstitutionId.Value)) as SubstitutionStatistic;
                if (fromSub == null)
                {
                    throw new ArgumentException("Provided argument is not a substitution", nameof(fromSubstitutionId));
                }
            }

            if (toSubstitutionId.HasValue)
            {
                toSub = orderedStats.SingleOrDefault(x => (x.Id == toSubstitutionId.Value)) as SubstitutionStatistic;
                if (toSub == null)
                {
                    throw new ArgumentException("Provided argument is not a substitution", nameof(toSubstitutionId));
                }
            }

            var boxScore = new QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore(
                team1PlayerModels,
                team2PlayerModels);

            ApplyStats(fixtureId, boxScore, orderedStats);

            // Missing bounds fall back to the match start time from the game rules and the latest
            // known game time; with only toSubstitutionId given, the range runs from match start
            // to that substitution's period time.
            var fullBoxScoreTimeRange = new MatchTimeRange
            {
                From = (fromSub?.Time ?? GameTime.GetMatchStartTime(gameValue.GameSetup.GameRules)).PeriodTime,
                To = toSub?.Time.PeriodTime ?? gameValue.GetLatestKnownGameTime()
            };

            CompleteCalculations(fixtureId, boxScore, fullBoxScoreTimeRange);

            return boxScore;
        }


        /// <summary>
        /// Statistics are applied once to the combined model; playing time and final calculations
        /// are then done for the total over the whole range and for each period over its own slice.
        /// </summary>
        public BoxScoreWithPeriodBoxScores GetBoxScoreWithPeriodBoxScores(string fixtureId, MatchTimeRange timeRange,
            bool combineOvertimesToOne)
        {
            using var timer = Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false);

            var gameItem = _gameAggregator.GetAggregatedValue(fixtureId);
            var team1PlayerModels = gameItem.ActionLog.GetTeam(TeamIdDto.Team1).Players.ToList();
            var team2PlayerModels = gameItem.ActionLog.GetTeam(TeamIdDto.Team2).Players.ToList();

            if (gameItem.IsRebootstrapping || gameItem.GameSetup.GameRules == null)
            {
                // Even this roster-only result receives the period list and the rules, which may
                // be null here.
                return new BoxScoreWithPeriodBoxScores(team1PlayerModels, team2PlayerModels, combineOvertimesToOne,
                    timeRange, gameItem.GameState.AllPeriods, gameItem.GameSetup.GameRules);
            }

            var from = timeRange?.From ?? PeriodTime.MinimumPeriodTime();
            var to = timeRange?.To ?? gameItem.GetLatestKnownGameTime();

            var boxScore = new BoxScoreWithPeriodBoxScores(team1PlayerModels, team2PlayerModels, combineOvertimesToOne,
                timeRange, gameItem.GameState.AllPeriods, gameItem.GameSetup.GameRules);

            MatchTimeRange playingStatsTimeranges;

            var stats = _statisticService.GetStatistics(fixtureId, from, to);
            foreach (var statistic in stats)
            {
                boxScore.ApplyStatistic(statistic);

                if (statistic is IPlusMinusAffectingStatistic plusMinusStat)
                {
                    // Plus/minus uses the players on court at the moment of each statistic, looked
                    // up by its id. The ALTAVAN calculation type switches how that lookup resolves
                    // those players.
                    boxScore.ApplyPlusMinusStatistic(plusMinusStat!,
                        _playersOnCourtAggregator.GetPlayersOnCourtForBoxScoreCalculations(fixtureId, statistic.Id,
                            _plusMinusCalculationType == PlusMinusCalculationType.Altavan));
                }
            }

            // As in the single box score, the lower bound is passed through unresolved while the
            // upper bound is resolved.
            playingStatsTimeranges = new MatchTimeRange { From = timeRange?.From, To = to };
            var playingStats = _playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, playingStatsTimeranges);

            // Playing time here covers the total only; period entries get theirs in the loop below
            // from their own ranges.
            CalculatePlayingTime(playingStats.PlayerStats[TeamIdDto.Team1], boxScore.Total.Team1BoxScore);
            CalculatePlayingTime(playingStats.PlayerStats[TeamIdDto.Team2], boxScore.Total.Team2BoxScore);

            boxScore.Total.CompleteCalculations(gameItem.GameSetup.GameRules?.EfficiencyFormula);

            foreach (var item in boxScore.PeriodBoxScores)
            {
                MatchTimeRange periodTimeRange = CalculatePeriodTimeRange(playingStatsTimeranges, item.Key, gameItem.GameSetup.GameRules);
                CompleteCalculations(fixtureId, item.Value, periodTimeRange);
            }

            return boxScore;
        }

        /// <summary>
        /// Filtering and wrapping in MajorFoul are deferred until the result is enumerated.
        /// </summary>
        public IEnumerable<MajorFoul> GetMajorFouls(string fixtureId, MatchTimeRange range)
        {
            return GetFouls(fixtureId, range, f => f.IsMajorFoul).Select(f => new MajorFoul(f));
        }

        private IEnumerable<FoulStatistic> GetFouls(string fixtureId, MatchTimeRange? range, Func<FoulStatistic, bool> filter)
        {
            // A supplied range must have both ends; only a null range falls back to the defaults
            // below.
            if (range != null)
            {
                ArgumentNullException.ThrowIfNull(range.From, nameof(range.From));
                ArgumentNullException.ThrowIfNull(range.To, nameof(range.To));
            }

            var gameItem = _gameAggregator.GetAggregatedValue(fixtureId);
            var from = range?.From ?? PeriodTime.MinimumPeriodTime();
            var to = range?.To ?? gameItem.GetLatestKnownGameTime();

            // OfType keeps only foul statistics, so other kinds in the window are dropped before
            // the filter runs.
            return _statisticService.GetStatistics(fixtureId, from, to).OfType<FoulStatistic>().Where(filter);
        }

        private void CompleteCalculations(string fixtureId, QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore boxScore, MatchTimeRange timeRange)
        {
            var gameItem = _gameAggregator.GetAggregatedValue(fixtureId);
            var playingStats = _playersOnCourtAggregator.GetPlayersPlayingStats(fixtureId, timeRange);

            CalculatePlayingTime(playingStats.PlayerStats[TeamIdDto.Team1], boxScore.Team1BoxScore);
            CalculatePlayingTime(playingStats.PlayerStats[TeamIdDto.Team2], boxScore.Team2BoxScore);

            // Null rules pass a null efficiency formula through the ?. operator rather than
            // failing here.
            boxScore.CompleteCalculations(gameItem.GameSetup.GameRules?.EfficiencyFormula);
        }

        private void ApplyStats(
            string fixtureId,
            QuadeTra.LiveStats.Basketball.BoxScore.Model.BoxScore boxScore,
            IEnumerable<BoxScoreStatistic> stats)
        {
            foreach (var statistic in stats)
            {
                statistic.Apply(boxScore);

                if (statistic is IPlusMinusAffectingStatistic plusMinusStat)
                {
                    // Players on court are looked up by the statistic's id, so the credit follows
                    // the lineup at that event rather than at the end of the range.
                    plusMinusStat.UpdatePlusMinus(boxScore,
                        _playersOnCourtAggregator.GetPlayersOnCourtForBoxScoreCalculations(fixtureId, statistic.Id,
                            _plusMinusCalculationType == PlusMinusCalculationType.Altavan));
                }
            }
        }

        /// <summary>
        /// A period lying inside the range runs from its full length down to zero; only the periods
        /// holding the range's start or end are clipped. Example: a range from period 2 at 5:00 to
        /// period 4 at 3:00 gives period 3 from full length to zero and period 4 from full length
        /// to 3:00.
        /// </summary>
        private MatchTimeRange CalculatePeriodTimeRange(MatchTimeRange fullBoxScoreTimeRange, Period period, GameRulesInfoDto? gameRules)
        {
            if (period == null)
            {
                throw new InvalidOperationException("Period is not specified");
            }
            // With a null range start no period matches, so every period begins at its full
            // overtime or regular length.
            var from = period == fullBoxScoreTimeRange.From?.Period ? fullBoxScoreTimeRange.From.Time : gameRules.PeriodLength(period.IsOvertime);
            var to = period == fullBoxScoreTimeRange.To?.Period ? fullBoxScoreTimeRange.To.Time : TimeSpan.Zero;

            return new MatchTimeRange
            {
                From = new PeriodTime(period.Number, period.IsOvertime, from),
                To = new PeriodTime(period.Number, period.IsOvertime, to)
            };
        }

        private void CalculatePlayingTime(Player[] playersWithPlayingTimeStats, TeamEntry teamBoxScore)
        {
            foreach (var playerWithPlayingTimeStats in playersWithPlayingTimeStats)
            {
                // Players in the playing stats but missing from this team entry are skipped.
                var playerEntry = teamBoxScore.GetPlayerBoxScoreEntry(playerWithPlayingTimeStats.Id);
                if (playerEntry != null)
                {
                    // Playing time is rebuilt from zero on each call by summing every on-court
                    // interval; a player with no intervals gets zero.
                    var playerPlayingTime = TimeSpan.Zero;
                    foreach (var interval in playerWithPlayingTimeStats.OnCourtIntervals)
                    {
                        playerPlayingTime += interval.PlayingTime;

                        // Any interval marks the player as having entered; a player with none
                        // keeps the existing WasSubbedIn value.
                        if (!playerEntry.WasSubbedIn)
                        {
                            playerEntry.WasSubbedIn = true;
                            //Players entering game (not created during sub)
                        }
                    }
                    playerEntry.PlayingTime = playerPlayingTime;
                }
            }
        }


        private void HandleOnMatchStateChanged(object sender, Basketball.SharedAggregators.ActionLogs.MatchStateChangedEventArgs eventArgs)
        {
            try
            {
                if (eventArgs.MatchState != MatchStateDto.Finished)
                    return;

                var gameItem = _gameAggregator.GetAggregatedValue(eventArgs.FixtureId);

                // A rebuilding aggregate would give a roster-only box score, so the check is
                // skipped.
                if (gameItem.IsRebootstrapping)
                    return;

                // Uses the whole-game box score from the null-range overload.
                var boxScore = GetBoxScore(eventArgs.FixtureId);

                // Each team's players' playing times must add up to exactly this sum over all
                // periods, compared as TimeSpan equality.
                var expectedMatchTime = BoxScoreTimeValidationHelper.GetExpectedPlayersPlayingTimeSum(gameItem.GameState.AllPeriods);

                var team1TotalTime = BoxScoreTimeValidationHelper.GetPlayersTimePlayingSum(boxScore, TeamIdDto.Team1);
                var team2TotalTime = BoxScoreTimeValidationHelper.GetPlayersTimePlayingSum(boxScore, TeamIdDto.Team2);

                if (team1TotalTime != expectedMatchTime || team2TotalTime != expectedMatchTime)
                {
                    // The match id uses the first id when present, otherwise the second.
                    _logger.Warn($"Player's playing time does not add up. Stream key [{eventArgs.FixtureId}]. \n                        Match id [{gameItem.GameSetup.GameInfo?.Id.StatsEngineId ?? gameItem.GameSetup.GameInfo?.Id.QuadeTraId}]  Expected time: [{GetPlayingTimeString(expectedMatchTime)}]. \n                        Team 1 time sum: [{GetPlayingTimeString(team1TotalTime)}]. \n                        Team 2 time sum: [{GetPlayingTimeString(team2TotalTime)}]");
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a failed check does not propagate back
                // to the code raising the event.
                _logger.Error(ex, "Error on match finalize in box score when checking playing times ");
            }
        }

        private static string GetPlayingTimeString(TimeSpan value)
        {
            var minutes = (int)value.TotalMinutes;
            var seconds = value.Seconds;
            // Minutes are truncated and seconds rounded half-up on milliseconds, the carry moving
            // into minutes. For example, 1:30.600 prints as "01:31", 1:59.600 as "02:00" and 125
            // minutes as "125:00".
            if (value.Milliseconds >= 500)
            {
                seconds += 1;
                if (seconds == 60)
                {
                    minutes += 1;
                    seconds = 0;
                }
            }

            return $"{minutes:D2}:{seconds:D2}";
        }
    }
}
