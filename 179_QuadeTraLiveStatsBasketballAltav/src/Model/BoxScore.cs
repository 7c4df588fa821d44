/*
 * Holds the two teams' entries for a match, or for a slice of one, and finds team or player
 * entries by team id so statistics can update them. Only Team1 and Team2 are accepted; any other
 * id throws NotSupportedException. CompleteCalculations derives plus-minus and efficiency from the
 * counts applied so far.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model
{
    public class BoxScore
    {
        public TeamEntry Team1BoxScore { get; }

        public TeamEntry Team2BoxScore { get; }

        public BoxScore(PlayerEntry[] team1Players, PlayerEntry[] team2Players)
        {
            Team1BoxScore = new TeamEntry(TeamIdDto.Team1, team1Players);
            Team2BoxScore = new TeamEntry(TeamIdDto.Team2, team2Players);
        }

        /// <summary>
        /// Yields the team entry first, then the player's entry when an id is given and the player
        /// is on that roster; an unknown player id yields only the team. Because this is an
        /// iterator, an invalid team id throws only when enumeration starts.
        /// </summary>
        public IEnumerable<Entry> FindEntries(TeamIdDto teamId, int? playerId)
        {
            var team = GetTeamEntry(teamId);
            yield return team;

            if (playerId != null)
            {
                var player = team.GetPlayerBoxScoreEntry(playerId.Value);
                if (player != null)
                {
                    yield return player;
                }
            }
        }

        public TeamEntry GetTeamEntry(TeamIdDto teamId)
        {
            switch (teamId)
            {
                case TeamIdDto.Team1:
                    return Team1BoxScore;

                case TeamIdDto.Team2:
                    return Team2BoxScore;

                default:
                    throw new NotSupportedException($"Team {teamId} is not supported");
            }
        }

        /// <summary>
        /// Returns null for a player id not on the team's roster.
        /// </summary>
        public PlayerEntry GetPlayerEntry(TeamIdDto teamId, int playerId)
        {
            if (teamId == TeamIdDto.Team1)
            {
                return Team1BoxScore.GetPlayerBoxScoreEntry(playerId);
            }

            if (teamId == TeamIdDto.Team2)
            {
                return Team2BoxScore.GetPlayerBoxScoreEntry(playerId);
            }

            throw new NotSupportedException($"Team {teamId} is not supported");
        }

        internal void CompleteCalculations(EfficiencyCalculator efficiencyCalculator)
        {
            // A team's plus-minus is its point margin, e.g. 80 to 75 gives +5 and -5. Both sides
            // are set before each team completes its own totals.
            Team1BoxScore.PlusMinus = Team1BoxScore.Points - Team2BoxScore.Points;
            Team2BoxScore.PlusMinus = Team2BoxScore.Points - Team1BoxScore.Points;

            Team1BoxScore.CompleteCalculations(efficiencyCalculator);
            Team2BoxScore.CompleteCalculations(efficiencyCalculator);
        }
    }
}
