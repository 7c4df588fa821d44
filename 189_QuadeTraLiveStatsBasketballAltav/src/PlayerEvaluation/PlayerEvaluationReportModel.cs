/*
 * Builds the model for the player evaluation report. It takes the active players from the game
 * details, then attaches to each player its box score entry, its play-by-play actions, its shots
 * and its on-court intervals. It derives the evaluation time span that is used to position times
 * as percentages. The steps run in a fixed order: the on-court intervals must be assigned before
 * the player lists are filtered by them. PlayerPlayingTime and PlayerOnCourtIntervalDetailed carry
 * the per-player interval data that the constructor consumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerEvaluation
{
    public class PlayerEvaluationReportModel : ReportModelBase
    {
        public IEnumerable<PlayerEvaluationModel> Team1Players { get; }
        public IEnumerable<PlayerEvaluationModel> Team2Players { get; }

        public TeamGeneralInfoDto Team1Details { get; }
        public TeamGeneralInfoDto Team2Details { get; }

        public int EvaluationTimeLengthMinutes { get; }

        public int TimeIntervalRangeMinutes { get; }

        /// <summary>
        /// Example: a 40-minute evaluation with 5-minute ranges gives 8 intervals, and 45 minutes
        /// gives Ceiling(9) = 9.
        /// </summary>
        public int NumberOfTimeIntervals => (int)Math.Ceiling((double)EvaluationTimeLengthMinutes / TimeIntervalRangeMinutes);

        /// <summary>
        /// boxScore may be null and leaves every player without a box score entry. playByPlay,
        /// shots, gameDetails' teams and both team keys in intervals must be present, because they
        /// are used without null checks.
        /// </summary>
        public PlayerEvaluationReportModel(
            GameDetailsValue gameDetails,
            Altavel.BoxScore.Model.BoxScore boxScore,
            Shots shots,
            Altavel.PlayByPlay.Model.PlayByPlay playByPlay,
            Dictionary<TeamIdDto, IEnumerable<PlayerPlayingTime>> intervals)
        {
            var team1Players = gameDetails.Team1
                                      .Players
                                      .Where(p => p.IsActive)
                                      .Select(p => new PlayerEvaluationModel(p))
                                      .ToList();
            var team2Players = gameDetails.Team2
                                      .Players
                                      .Where(p => p.IsActive)
                                      .Select(p => new PlayerEvaluationModel(p)).ToList();
            Team1Details = gameDetails.Team1.Details;
            Team2Details = gameDetails.Team2.Details;

            team1Players.ForEach(p => UpdatePlayerBoxScore(p, boxScore?.Team1BoxScore));
            team2Players.ForEach(p => UpdatePlayerBoxScore(p, boxScore?.Team2BoxScore));

            foreach (var periodPlayByPlay in playByPlay.PeriodsPlayByPlay)
            {
                foreach (var action in periodPlayByPlay.GameActions)
                {
                    // Actions without a team and substitutions are not credited to any player, and
                    // actions with no Player match nobody.
                    if (action.TeamId == TeamIdDto.Unspecified || action is Substitution) continue;

                    var playerEvaluationModel = action.TeamId == TeamIdDto.Team1
                                                    ? team1Players.FirstOrDefault(p => action.Player != null && p.PlayerId == action.Player.Id)
                                                    : team2Players.FirstOrDefault(p => action.Player != null && p.PlayerId == action.Player.Id);

                    playerEvaluationModel?.AddGameAction(action);
                }
            }

            AddShots(team1Players, shots.Team1Shots);
            AddShots(team2Players, shots.Team2Shots);

            AddPlayingIntervals(team1Players, intervals[TeamIdDto.Team1].ToArray());
            AddPlayingIntervals(team2Players, intervals[TeamIdDto.Team2].ToArray());

            // Only players with at least one on-court interval are kept, and this Where is lazy,
            // so it is evaluated again on each enumeration.
            Team1Players = team1Players.Where(p => p.OnCourtIntervals.Any());
            Team2Players = team2Players.Where(p => p.OnCourtIntervals.Any());

            if (gameDetails.GameRules != null)
            {
                // Example: 4 periods of 10 minutes give 10 * 4 = 40 minutes, and the range is 10 /
                // 2 = 5. PeriodLength.Minutes is only the minutes component of the TimeSpan, and
                // integer division truncates, so 9 minutes gives 4. Without game rules both values
                // stay 0.
                EvaluationTimeLengthMinutes = (int)Math.Ceiling(gameDetails.GameRules.PeriodLength.TotalMinutes)
                                              * gameDetails.GameRules.NumberOfPeriods;
                TimeIntervalRangeMinutes = gameDetails.GameRules.PeriodLength.Minutes / 2;

                var otPeriods = playByPlay.PeriodsPlayByPlay.Where(p => p.Period.IsOvertime).ToArray();
                if (otPeriods.Any())
                {
                    // Overtime adds the rounded-up total, so 2 overtimes of 5 minutes add 10 and
                    // the span becomes 50.
                    EvaluationTimeLengthMinutes +=
                        (int)Math.Ceiling(gameDetails.GameRules.OverTimePeriodLength.TotalMinutes * otPeriods.Length);
                }
            }
        }

        private static void AddShots(IReadOnlyCollection<PlayerEvaluationModel> players, IEnumerable<ShotInfo> shots)
        {
            foreach (var shot in shots)
            {
                // Shots whose player is not in the list are dropped, and a shot is added to the
                // first matching player only.
                players.FirstOrDefault(p => p.PlayerId == shot.PlayerId)?.AddShot(shot);
            }
        }

        private static void UpdatePlayerBoxScore(PlayerEvaluationModel playerModel, TeamEntry boxScore)
        {
            playerModel.BoxScore = boxScore?.GetPlayerBoxScoreEntry(playerModel.PlayerId);
        }

        private static void AddPlayingIntervals(IReadOnlyCollection<PlayerEvaluationModel> playerModels, PlayerPlayingTime[] playerIntervals)
        {
            foreach (var playerModel in playerModels)
            {
                var playerIntervalModel = playerIntervals.FirstOrDefault(p => p.PlayerId == playerModel.PlayerId);
                // A player with no interval record gets an empty list, so that player is filtered
                // out of the team lists afterwards.
                playerModel.OnCourtIntervals = playerIntervalModel?.Intervals ?? new List<PlayerOnCourtIntervalDetailed>();
            }
        }

        /// <summary>
        /// Converts an elapsed time into a percentage of the evaluation span, for example 20
        /// minutes of 40 gives 50. A null time gives 0.
        /// </summary>
        public double CalculateTimePositionPercentage(TimeSpan? timeSpan)
        {
            if (timeSpan == null)
            {
                return 0;
            }
            return timeSpan.Value.TotalMinutes / EvaluationTimeLengthMinutes * 100;
        }
    }

    public class PlayerOnCourtIntervalDetailed
    {
        public PlayerOnCourtInterval Interval { get; }
        public int ScoreChange { get; }

        public PlayerOnCourtIntervalDetailed(PlayerOnCourtInterval interval, int scoreChange)
        {
            Interval = interval;
            ScoreChange = scoreChange;
        }
    }

    public class PlayerPlayingTime
    {
        public int PlayerId { get; }

        public TeamIdDto TeamId { get; }

        private List<PlayerOnCourtIntervalDetailed> intervals;

        /// <summary>
        /// Exposes the backing list, so intervals appended later through AddInterval are visible to
        /// holders of this sequence.
        /// </summary>
        public IEnumerable<PlayerOnCourtIntervalDetailed> Intervals => intervals;

        public PlayerPlayingTime(int playerId, TeamIdDto teamId)
        {
            PlayerId = playerId;
            TeamId = teamId;
            intervals = new List<PlayerOnCourtIntervalDetailed>();
        }

        public void AddInterval(PlayerOnCourtIntervalDetailed interval)
        {
            intervals.Add(interval);
        }
    }
}
