/*
 * Tracks which player ids are on court for each of the two teams, with one list per team created
 * up front. Every method that takes a team first rejects anything other than Team1 and Team2 with
 * InvalidOperationException, so only those two keys reach the dictionary. Reads hand out fresh
 * arrays, so callers cannot change the stored lists through them.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Domain.Properties;

using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;

internal class PlayersOnCourtCollection
{
    private readonly Dictionary<TeamIdDto, List<long>> _playersOnCourt;

    public PlayersOnCourtCollection()
    {
        this._playersOnCourt = new Dictionary<TeamIdDto, List<long>>
        {
            { TeamIdDto.Team1, new List<long>() },
            { TeamIdDto.Team2, new List<long>() },
        };
    }

    /// <summary>
    /// A null dictionary or a missing team key leaves that team empty; supplied arrays are copied
    /// into new lists, and any duplicate ids in them are kept as given.
    /// </summary>
    public PlayersOnCourtCollection(IReadOnlyDictionary<TeamIdDto, long[]> playersOnCourt)
    {
        this._playersOnCourt = new Dictionary<TeamIdDto, List<long>>
        {
            { TeamIdDto.Team1, new List<long>() },
            { TeamIdDto.Team2, new List<long>() },
        };

        if (playersOnCourt != null)
        {
            if (playersOnCourt.TryGetValue(TeamIdDto.Team1, out var team1))
            {
                this._playersOnCourt[TeamIdDto.Team1] = team1.ToList();
            }

            if (playersOnCourt.TryGetValue(TeamIdDto.Team2, out var team2))
            {
                this._playersOnCourt[TeamIdDto.Team2] = team2.ToList();
            }
        }
    }

    public long[] Get(TeamIdDto team)
    {
        // This check uses a fixed unsupported-team message, while the other methods format the
        // offending team into theirs.
        if (team.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
        {
            throw new InvalidOperationException(
                Resources.UnspecifiedTeamNotSupported);
        }

        return this._playersOnCourt[team].ToArray();
    }

    public IReadOnlyDictionary<TeamIdDto, long[]> Get()
    {
        // Builds a new read-only dictionary holding an array copy per team in insertion order;
        // adding 12 then 7 to Team1 yields [12, 7].
        return new ReadOnlyDictionary<TeamIdDto, long[]>(
            this._playersOnCourt.ToDictionary(i => i.Key, i => i.Value.ToArray()));
    }

    public bool IsPlayerOnCourt(TeamIdDto teamId, long playerId)
    {
        if (teamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        return this._playersOnCourt[teamId].Contains(playerId);
    }

    public bool Add(TeamIdDto teamId, long playerId)
    {
        if (teamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        // A duplicate is refused with false rather than an exception, so Add never creates a
        // second entry for a player.
        if (this._playersOnCourt[teamId].Contains(playerId))
        {
            return false;
        }

        this._playersOnCourt[teamId].Add(playerId);

        return true;
    }

    public bool Remove(TeamIdDto teamId, long playerId)
    {
        if (teamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        // Removes the first matching id and returns false when the player was not listed.
        return this._playersOnCourt[teamId].Remove(playerId);
    }

    public int GetOnCourtCount(TeamIdDto teamId)
    {
        if (teamId.NotIn(TeamIdDto.Team1, TeamIdDto.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        return this._playersOnCourt[teamId].Count;
    }
}
