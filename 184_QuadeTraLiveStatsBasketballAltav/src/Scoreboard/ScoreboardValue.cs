/*
 * Aggregated value that keeps the live scoreboard view model of a match together with match state,
 * current period, game clock and a names flag. Reset returns all of this to a not-started state
 * with two empty teams. Both the constructor and StartRebootstrapping call it, so Scoreboard is
 * never null. UpdateFromBoxScore copies one team's box-score totals into that team's view model.
 * It also refreshes player stats and the point, assist and rebound leaders, provided the player
 * list has already been filled.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    using System;
    using System.Linq;

    public class ScoreboardValue : AggregatedValueBase
    {
        internal MatchStateDto MatchState { get; set; }

        internal PeriodViewModel CurrentPeriod { get; set; }

        internal GameClockViewModel GameClock { get; set; }

        internal bool UseInternationalNamesForPlayers { get; set; }

        public ScoreboardViewModel Scoreboard { get; private set; }

        public ScoreboardValue()
        {
            Reset();
        }

        public override void StartRebootstrapping()
        {
            Reset();
            // The local state is cleared before the base rebootstrapping starts, so the rebuild
            // begins from an empty scoreboard.
            base.StartRebootstrapping();
        }

        internal void Reset()
        {
            MatchState = MatchStateDto.NotStarted;
            CurrentPeriod = null;
            GameClock = null;
            UseInternationalNamesForPlayers = false;
            // A new ScoreboardViewModel replaces the old one, so anything still holding the
            // previous instance no longer sees updates.
            Scoreboard = new ScoreboardViewModel
            {
                Team1 = new TeamViewModel(),
                Team2 = new TeamViewModel()
            };
        }

        internal void UpdateFromBoxScore(TeamIdDto teamId, TeamEntry teamBoxScore)
        {
            var team = GetTeamViewModel(teamId);
            
            team.Score = teamBoxScore.Points;
            // Counts are rendered as "made/attempted", e.g. 7 of 15 gives "7/15". N0 rounds the
            // percentage to a whole number, so 46.7 becomes "47%".
            team.FieldGoals = $"{teamBoxScore.FieldGoals.MadeShotsCount}/{teamBoxScore.FieldGoals.AttemptedShotsCount}";
            team.FieldGoalsPercentage = $"{teamBoxScore.FieldGoals.Percentage:N0}%";
            team.ThreePointers = $"{teamBoxScore.ThreePointShots.MadeShotsCount}/{teamBoxScore.ThreePointShots.AttemptedShotsCount}";
            team.ThreePointersPercentage = $"{teamBoxScore.ThreePointShots.Percentage:N0}%";
            team.FreeThrows = $"{teamBoxScore.FreeThrows.MadeShotsCount}/{teamBoxScore.FreeThrows.AttemptedShotsCount}";
            team.FreeThrowsPercentage = $"{teamBoxScore.FreeThrows.Percentage:N0}%";
            team.Rebounds = teamBoxScore.TotalReboundsCount;
            team.Assists = teamBoxScore.AssistsCount;
            team.Steals = teamBoxScore.StealsCount;
            team.Blocks = teamBoxScore.BlocksCount;

            // When Players has not been set yet, player stats and the leader lists keep their
            // previous values.
            if (team.Players != null)
            {
                foreach (var player in team.Players)
                {
                    // Each player on the scoreboard is looked up in the box score by id.
                    var playerEntry = teamBoxScore.GetPlayerBoxScoreEntry(player.Id);
                    player.Fouls = playerEntry.TotalFoulsCount;
                    player.Points = playerEntry.Points;
                    player.Assists = playerEntry.AssistsCount;
                    player.Rebounds = playerEntry.ReboundsCount;
                }

                // Each leader list holds up to three players with a non-zero value, highest first.
                // OrderByDescending is stable, so ties keep roster order. For example, points 10,
                // 0, 12, 10 give 12, then the first 10, then the second 10.
                team.LeadersByPoints = team.Players.
                    OrderByDescending(p => p.Points)
                    .Where(p => p.Points > 0)
                    .Take(3)
                    .ToArray();

                team.LeadersByAssists = team.Players.
                    OrderByDescending(p => p.Assists)
                    .Where(p => p.Assists > 0)
                    .Take(3)
                    .ToArray();

                team.LeadersByRebounds = team.Players.
                    OrderByDescending(p => p.Rebounds)
                    .Where(p => p.Rebounds > 0)
                    .Take(3)
                    .ToArray();
            }
        }

        internal TeamViewModel GetTeamViewModel(TeamIdDto teamId)
        {
            // Only Team1 and Team2 map to a view model; any other id throws NotSupportedException.
            if (teamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
            {
                throw new NotSupportedException($"Team id {teamId} is not supported");
            }

            return teamId == TeamIdDto.Team1 ? Scoreboard.Team1 : Scoreboard.Team2;
        }
    }
}
