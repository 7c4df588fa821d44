/*
 * Value that pairs a team with an optional player id; equality compares both, and a null id counts
 * as a value of its own.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain;

internal class TeamPlayer : ValueObjectBase
{
    public Team Team { get; }

    public int? PlayerId { get; }

    public TeamPlayer(Team team, int? playerId)
    {
        Team = team;
        PlayerId = playerId;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Team;
        yield return PlayerId;
    }
}
