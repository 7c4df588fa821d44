/*
 * Keeps both teams' people in int-keyed lists behind a TeamsValue pair and looks them up by team
 * and key. TeamsPlayers and TeamsStaff reuse it.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

public class TeamsPersons<T> 
    where T : Person
{
    private readonly TeamsValue<KeyedList<int, T>> _teamsPersons;

    public TeamsPersons(IEnumerable<T> teamOnePlayers, IEnumerable<T> teamTwoPlayers)
    {
        // Each team's sequence is turned into its keyed list once, at construction.
        _teamsPersons = new TeamsValue<KeyedList<int, T>>(teamOnePlayers.ToKeyedList<int, T>(),
            teamTwoPlayers.ToKeyedList<int, T>());
    }

    public KeyedList<int, T> TeamOnePersons => _teamsPersons.TeamOneValue;

    public KeyedList<int, T> TeamTwoPersons => _teamsPersons.TeamTwoValue;

    /// <summary>
    /// The factory gives GetTeamValue an empty list to fall back on.
    /// </summary>
    public KeyedList<int, T> GetPersons(TeamId teamId)
        => _teamsPersons.GetTeamValue(teamId, () => new KeyedList<int, T>());

    public T GetPerson(TeamId teamId, int playerId)=> GetPersons(teamId)[playerId];

    /// <summary>
    /// A null team or key returns false with a null person, without touching the lists.
    /// </summary>
    public bool TryGetPerson(TeamId? teamId, int? personId, out T? person)
    {
        if (teamId is null || personId is null)
        {
            person = null;
            return false;
        }

        return GetPersons(teamId.Value).TryGetItem(personId.Value, out person!);
    }

    public T? GetPersonOrDefault(TeamId? teamId, int? personId) 
    {
        // The found flag is dropped, so a miss yields null.
        TryGetPerson(teamId, personId, out var person);
        return person;
    }
}
