/*
 * Holds the live scoreboard state for a match as an aggregated value and refreshes it from team
 * box scores. Reset puts every field back to a not-started default and builds a fresh scoreboard
 * with two empty teams; it runs on construction and again when rebootstrapping starts.
 * UpdateFromBoxScore picks the team through GetTeamViewModel, copies team totals and per-player
 * counts, then recomputes the top-three leader lists.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
    public class ScoreboardValue : AggregatedValueBase
    {
        internal MatchStateDto MatchState { get; set; }

        internal Match.GameClockViewModel GameClock { get; set; }

        internal bool UseInternationalNamesForPlayers { get; set; }

        internal bool ScoreboardEnabled { get; set; }

        /// <summary>
        /// Only Reset replaces this object, so anything holding an earlier reference keeps the old
        /// instance after a reset.
        /// </summary>
        public ScoreboardViewModel Scoreboard { get; private set; }

        public ScoreboardValue()
        {
            Reset();
        }

        public override void StartRebootstrapping()
        {
            // Resetting before the base call means the rebootstrap begins from the not-started
            // state and a new scoreboard object.
            Reset();
            base.StartRebootstrapping();
        }

        internal void Reset()
        {
            ScoreboardEnabled = false;
            MatchState = MatchStateDto.NotStarted;
            GameClock = null;
            UseInternationalNamesForPlayers = false;
            // The new team view models have no Players array, so UpdateFromBoxScore skips player
            // figures until one is assigned.
            Scoreboard = new ScoreboardViewModel
            {
                Team1 = new TeamViewModel(),
                Team2 = new TeamViewModel()
            };
        }

        internal void UpdateFromBoxScore(TeamIdDto teamId, TeamEntry teamBoxScore)
        {
            var teamViewModel = GetTeamViewModel(teamId);

            teamViewModel.Score = teamBoxScore.Points;
            teamViewModel.FieldGoals = $"{teamBoxScore.FieldGoals.MadeShotsCount}/{teamBoxScore.FieldGoals.AttemptedShotsCount}";
            // N0 drops decimals and the percent sign is appended as plain text, so a Percentage of
            // 45.7 becomes "46%"; the group separator depends on the current culture.
            teamViewModel.FieldGoalsPercentage = $"{teamBoxScore.FieldGoals.Percentage:N0}%";
            teamViewModel.ThreePointers = $"{teamBoxScore.ThreePointShots.MadeShotsCount}/{teamBoxScore.ThreePointShots.AttemptedShotsCount}";
            teamViewModel.ThreePointersPercentage = $"{teamBoxScore.ThreePointShots.Percentage:N0}%";
            teamViewModel.FreeThrows = $"{teamBoxScore.FreeThrows.MadeShotsCount}/{teamBoxScore.FreeThrows.AttemptedShotsCount}";
            teamViewModel.FreeThrowsPercentage = $"{teamBoxScore.FreeThrows.Percentage:N0}%";
            teamViewModel.Rebounds = teamBoxScore.TotalReboundsCount;
            teamViewModel.Assists = teamBoxScore.AssistsCount;
            teamViewModel.Steals = teamBoxScore.StealsCount;
            teamViewModel.Blocks = teamBoxScore.BlocksCount;

            if (teamViewModel.Players != null)
            {
                foreach (var player in teamViewModel.Players)
                {
                    var playerBoxScore = teamBoxScore.GetPlayerBoxScoreEntry(player.Id);
                    player.Fouls = playerBoxScore.TotalFoulsCount;
                    player.Points = playerBoxScore.Points;
                    player.Assists = playerBoxScore.AssistsCount;
                    player.Rebounds = playerBoxScore.ReboundsCount;
                }

                // OrderByDescending is stable, so tied players keep roster order; zero values are
                // filtered out, leaving at most three leaders, or an empty array when nobody has
                // any.
                teamViewModel.LeadersByPoints = teamViewModel.Players.OrderByDescending(p => p.Points)
                                                                     .Where(p => p.Points > 0).Take(3).ToArray();
                teamViewModel.LeadersByAssists = teamViewModel.Players.OrderByDescending(p => p.Assists)
                                                                      .Where(p => p.Assists > 0).Take(3).ToArray();
                teamViewModel.LeadersByRebounds = teamViewModel.Players.OrderByDescending(p => p.Rebounds)
                                                                       .Where(p => p.Rebounds > 0).Take(3).ToArray();
            }
        }

        internal TeamViewModel GetTeamViewModel(TeamIdDto teamId)
        {
            // Any id other than Team1 or Team2 throws NotSupportedException rather than falling
            // through the ternary below to Team2.
            if (teamId.NotIn(new[] { TeamIdDto.Team1, TeamIdDto.Team2 }))
                throw new NotSupportedException($"Team id {teamId} is not supported");

            return teamId == TeamIdDto.Team1 ? Scoreboard.Team1 : Scoreboard.Team2;
        }
    }
}
