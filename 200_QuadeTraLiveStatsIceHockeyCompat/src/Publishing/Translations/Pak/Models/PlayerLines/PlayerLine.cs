/*
 * Builds the away and home line data from a box score, each side from the team's players in the
 * order the Players dictionary yields them, with the team's pseudo-player left out.
 */
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using BoxScoreTeam = QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models.Team;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PlayerLines;

/// <summary>
/// The lines of both teams; a missing team gives an empty roster.
/// </summary>
public class PlayerLine(BoxScore boxScore)
{
    public TeamLines AwayTeam { get; } = new(TeamAdvantage.Away, Roster(boxScore.AwayTeam));

    public TeamLines HomeTeam { get; } = new(TeamAdvantage.Home, Roster(boxScore.HomeTeam));

    /// <summary>
    /// Each call returns a new list, so each TeamLines gets its own.
    /// </summary>
    private static System.Collections.Generic.List<SharedAggregators.BoxScore.Models.Player> Roster(BoxScoreTeam team) =>
        team?.Players.Values.Where(x => !x.IsTeamPlayer).ToList() ?? [];
}
