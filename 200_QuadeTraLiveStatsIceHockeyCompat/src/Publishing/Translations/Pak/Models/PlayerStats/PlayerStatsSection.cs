using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using BoxScoreTeam = QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models.Team;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PlayerStats
{
    /// <summary>
    /// Player statistics of both teams, away first; the team's own pseudo-player is left out and a
    /// missing team has no players.
    /// </summary>
    public class PlayerStatsSection
    {
        public PlayerStatsSection(BoxScore boxScore)
        {
            AwayPlayers = GetPlayers(boxScore.AwayTeam);
            HomePlayers = GetPlayers(boxScore.HomeTeam);
        }

        public string AwayTeamHeader => "VPLAYERS";

        public string HomeTeamHeader => "HPLAYERS";

        public List<PlayerStats> AwayPlayers { get; }

        public List<PlayerStats> HomePlayers { get; }

        private static List<PlayerStats> GetPlayers(BoxScoreTeam team) =>
            team?.Players.Values
                .Where(x => !x.IsTeamPlayer)
                .Select(x => new PlayerStats(x, team.Goalies.TryGetValue(x.PlayerId, out var goalie) ? goalie : null))
                .ToList()
            ?? [];
    }
}
