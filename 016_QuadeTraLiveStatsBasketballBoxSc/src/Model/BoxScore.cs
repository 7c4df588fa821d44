/*
 * Holds the two teams' box-score entries, each built from its player list at construction, and
 * answers lookups by team and player. Every lookup goes through a team switch, so any team id
 * other than Team1 or Team2 throws NotSupportedException. CompleteCalculations runs one efficiency
 * calculator over both teams, and GetWinningTeam compares their points.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Model
{
    public class BoxScore
    {
        public TeamEntry Team1BoxScore { get; }

        public TeamEntry Team2BoxScore { get; }

        public BoxScore(IEnumerable<PlayerModel> team1Players, IEnumerable<PlayerModel> team2Players)
        {
            Team1BoxScore = new TeamEntry(TeamIdDto.Team1, team1Players);
            Team2BoxScore = new TeamEntry(TeamIdDto.Team2, team2Players);
        }

        /// <summary>
        /// Lazily yields the team entry first, then the player entry when a player id is given and
        /// the team's lookup returns a non-null entry. A null id or an unmatched player yields only
        /// the team. The team lookup, and its exception for an unsupported id, happens on first
        /// enumeration rather than at the call.
        /// </summary>
        public IEnumerable<Entry> FindEntries(TeamIdDto teamId, long? playerId)
        {
            TeamEntry team = GetTeamEntry(teamId);
            yield return team;

            if (playerId.HasValue)
            {
                PlayerEntry player = team.GetPlayerBoxScoreEntry(playerId.Value);
                if (player is not null)
                {
                    yield return player;
                }
            }
        }

        public TeamEntry GetTeamEntry(TeamIdDto teamId)
        {
            return teamId switch
            {
                TeamIdDto.Team1 => Team1BoxScore,
                TeamIdDto.Team2 => Team2BoxScore,
                _ => throw new NotSupportedException($"Team {teamId} is not supported"),
            };
        }

        public PlayerEntry GetPlayerEntry(TeamIdDto teamId, long playerId)
        {
            return teamId switch
            {
                TeamIdDto.Team1 => Team1BoxScore.GetPlayerBoxScoreEntry(playerId),
                TeamIdDto.Team2 => Team2BoxScore.GetPlayerBoxScoreEntry(playerId),
                _ => throw new NotSupportedException($"Team {teamId} is not supported"),
            };
        }

        /// <summary>
        /// A null, empty or whitespace-only formula falls back to the default formula, and the same
        /// calculator instance is then shared by both teams.
        /// </summary>
        internal void CompleteCalculations(string efficiencyFormula)
        {
            EfficiencyCalculator efficiencyCalculator = new EfficiencyCalculator(string.IsNullOrWhiteSpace(efficiencyFormula)
                ? EfficiencyCalculator.DefaultFormula
                : efficiencyFormula);
            Team1BoxScore.CompleteCalculations(efficiencyCalculator);
            Team2BoxScore.CompleteCalculations(efficiencyCalculator);
        }

        /// <summary>
        /// A tie, such as 80 to 80, returns Unspecified rather than either team.
        /// </summary>
        public TeamIdDto GetWinningTeam()
        {
            if (Team1BoxScore.Points > Team2BoxScore.Points)
            {
                return TeamIdDto.Team1;
            }
            if (Team1BoxScore.Points < Team2BoxScore.Points)
            {
                return TeamIdDto.Team2;
            }
            return TeamIdDto.Unspecified;
        }
    }
}
