/*
 * Builds the data for a player evaluation report. Active players of each team become evaluation
 * models, and each model is filled with its box score entry, its non-substitution game actions,
 * its shots and its on-court intervals. Players who never appear on court are then dropped. From
 * the game rules it derives the total timeline length (regulation plus any overtime played) and
 * the interval width. CalculateTimePositionPercentage uses that length to place times along the
 * timeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerEvaluation;

public class PlayerEvaluationReportModel : ReportModelBase
{
    public IEnumerable<PlayerEvaluationModel> Team1Players { get; }

    public IEnumerable<PlayerEvaluationModel> Team2Players { get; }

    public TeamGeneralInfoDtoV2 Team1Details { get; }
    
    public TeamGeneralInfoDtoV2 Team2Details { get; }

    public int EvaluationTimeLengthMinutes { get; }

    public int TimeIntervalRangeMinutes { get; }

    /// <summary>
    /// For example, 40 minutes split into 5-minute ranges gives 8 intervals, and 45 minutes gives
    /// 9, because a partial range rounds up to a whole interval.
    /// </summary>
    public int NumberOfTimeIntervals => (int)Math.Ceiling((double)EvaluationTimeLengthMinutes / TimeIntervalRangeMinutes);

    public GameRulesInfoDto GameRules { get; }

    public PlayerEvaluationReportModel(GameRulesInfoDto gameRules,
        TeamGeneralInfoDtoV2 teamOne,
        TeamGeneralInfoDtoV2 teamTwo,
        PlayerInfoDtoV2[] teamOnePlayers,
        PlayerInfoDtoV2[] teamTwoPlayers,
        Basketball.BoxScore.Model.BoxScore boxScore,
        Shots shots,
        Basketball.PlayByPlay.Model.PlayByPlay playByPlay,
        Dictionary<TeamIdDto, IEnumerable<PlayerPlayingTime>> intervals)
    {
        GameRules = gameRules;
        // Only active players are modelled, so actions, shots and intervals for inactive players
        // are dropped.
        var team1Players = teamOnePlayers.Where(p => p.IsActive).Select(p => new PlayerEvaluationModel(p)).ToList();
        var team2Players = teamTwoPlayers.Where(p => p.IsActive).Select(p => new PlayerEvaluationModel(p)).ToList();
        Team1Details = teamOne;
        Team2Details = teamTwo;
        // When boxScore or a team's entry is null, each player's BoxScore stays null.
        team1Players.ForEach(p => UpdatePlayerBoxScore(p, boxScore?.Team1BoxScore));
        team2Players.ForEach(p => UpdatePlayerBoxScore(p, boxScore?.Team2BoxScore));

        // PlayByPlay
        foreach (var periodPlayByPlay in playByPlay.PeriodsPlayByPlay)
        {
            foreach (var action in periodPlayByPlay.GameActions)
            {
                // Actions without a team and substitutions are skipped. Any team other than Team1
                // is matched against the Team2 list.
                if (action.TeamId != TeamIdDto.Unspecified && action is not Substitution)
                {
                    var player = action.TeamId == TeamIdDto.Team1
                        ? team1Players.FirstOrDefault(p => action.Player != null && p.PlayerId == action.Player.Id)
                        : team2Players.FirstOrDefault(p => action.Player != null && p.PlayerId == action.Player.Id);

                    // Actions with no player, or with a player not in the active list, are
                    // ignored.
                    if (player == null)
                    {
                        continue;
                    }

                    player.AddGameAction(action);
                }
            }
        }


        // Shots
        AddShots(team1Players, shots.Team1Shots);
        AddShots(team2Players, shots.Team2Shots);

        // Interval
        AddPlayingIntervals(team1Players, intervals[TeamIdDto.Team1].ToArray());
        AddPlayingIntervals(team2Players, intervals[TeamIdDto.Team2].ToArray());
        
        // These are lazy filters, so they are re-evaluated each time they are enumerated.
        // AddPlayingIntervals guarantees OnCourtIntervals is never null here.
        Team1Players = team1Players.Where(p => p.OnCourtIntervals.Any());
        Team2Players = team2Players.Where(p => p.OnCourtIntervals.Any());

            // Without rules, both lengths stay 0.
            if (gameRules != null)
            {
                // For example, 10-minute periods with 4 periods give 40 minutes and a range of 10
                // / 2 = 5. Minutes is the minutes component only, so a 10:30 period also gives 5.
                EvaluationTimeLengthMinutes = (int)Math.Ceiling(gameRules.PeriodLength.TotalMinutes) * gameRules.NumberOfPeriods;
                TimeIntervalRangeMinutes = gameRules.PeriodLength.Minutes / 2;

                var overtimePeriods = playByPlay.PeriodsPlayByPlay.Where(p => p.Period.IsOvertime).ToArray();

                if (overtimePeriods.Any())
                {
                    // With 5-minute overtimes and 2 overtime periods, 10 minutes are added, so 40
                    // becomes 50.
                    EvaluationTimeLengthMinutes += (int)Math.Ceiling(gameRules.OverTimePeriodLength.TotalMinutes * overtimePeriods.Length);
                }
            }
    }

    /// <summary>
    /// Each shot goes to the first player with a matching id. Shots by players not in the list are
    /// dropped.
    /// </summary>
    private static void AddShots(IReadOnlyCollection<PlayerEvaluationModel> players, IEnumerable<ShotInfo> shots)
    {
        foreach (var shot in shots)
        {
           players.FirstOrDefault(p => p.PlayerId == shot.PlayerId)
               ?.AddShot(shot);
        }
    }

    private static void UpdatePlayerBoxScore(PlayerEvaluationModel playerModel, TeamEntry boxScore)
    {
        playerModel.BoxScore = boxScore?.GetPlayerBoxScoreEntry(playerModel.PlayerId);
    }

    /// <summary>
    /// Players without an entry get an empty list, so later code can call Any() safely.
    /// </summary>
    private static void AddPlayingIntervals(IReadOnlyCollection<PlayerEvaluationModel> playerModels, PlayerPlayingTime[] playerIntervals)
    {
        foreach (var playerModel in playerModels)
        {
            var playerInterval = playerIntervals.FirstOrDefault(p => p.PlayerId == playerModel.PlayerId);

            playerModel.OnCourtIntervals = playerInterval?.Intervals ?? new List<PlayerOnCourtIntervalDetailed>();
        }
    }

    /// <summary>
    /// Gives a time's position as a percentage of the full evaluation length. For example, 20
    /// minutes out of 40 gives 50, and a missing time gives 0.
    /// </summary>
    public double CalculateTimePositionPercentage(TimeSpan? timeSpan)
    {
        if (!timeSpan.HasValue)
        {
            return 0;
        }
        return (timeSpan.Value.TotalMinutes / EvaluationTimeLengthMinutes) * 100;
    }
}
