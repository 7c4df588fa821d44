/*
 * Player lookup for both teams. It adds starter filters and a cross-team starter test on top of
 * TeamsPersons.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

public sealed class TeamsPlayers : TeamsPersons<Player>
{
    public TeamsPlayers(IEnumerable<Player> teamOnePlayers, IEnumerable<Player> teamTwoPlayers)
        : base(teamOnePlayers, teamTwoPlayers)
    {
    }

    public IEnumerable<Player> GetTeamOneStarters()
        =>  FilterStarters(TeamOnePersons);

    public IEnumerable<Player> GetTeamTwoStarters()
        => FilterStarters(TeamTwoPersons);

    public IEnumerable<Player> GetTeamStarters(TeamId teamId)
        => FilterStarters(GetPersons(teamId));

    /// <summary>
    /// Searches team one first and falls back to team two only when the id is absent there. The
    /// result is true only if the player found is a starter.
    /// </summary>
    public bool ContainsStarterPlayer(int playerId)
        => (GetPersons(TeamId.TeamOne).TryGetItem(playerId, out var player) ||
            GetPersons(TeamId.TeamTwo).TryGetItem(playerId, out player))
           && player!.IsStarter;

    /// <summary>
    /// Team one's starter ids come before team two's.
    /// </summary>
    public int[] GetStarters()
        => GetTeamOneStarters().Concat(GetTeamTwoStarters())
            .Select(p => p.Id)
            .ToArray();

    /// <summary>
    /// Lazy: the filter runs each time the result is enumerated.
    /// </summary>
    private IEnumerable<Player> FilterStarters(IEnumerable<Player> players) => players.Where(s => s.IsStarter);
}
