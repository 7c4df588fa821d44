namespace QuadeTra.LiveStats.Basketball.Domain;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Domain.Properties;

using QuadeTra.LiveStats.Core;
using TeamId = QuadeTra.LiveStats.Basketball.DataContracts.TeamIdDto;

/// <summary>
/// Player ids on court, kept per team for exactly Team1 and Team2; each id is held at most once per
/// team.
/// </summary>
internal class PlayersOnCourtCollection
{
    private readonly Dictionary<TeamId, List<long>> _playersOnCourt;

    public PlayersOnCourtCollection()
    {
        this._playersOnCourt = new Dictionary<TeamId, List<long>>
        {
            { TeamId.Team1, new List<long>() },
            { TeamId.Team2, new List<long>() },
        };
    }

    /// <summary>
    /// Input arrays are copied, so later changes to them do not reach this collection. A null
    /// dictionary or a missing team leaves that team empty.
    /// </summary>
    public PlayersOnCourtCollection(IReadOnlyDictionary<TeamId, long[]> playersOnCourt)
    {
        this._playersOnCourt = new Dictionary<TeamId, List<long>>
        {
            { TeamId.Team1, new List<long>() },
            { TeamId.Team2, new List<long>() },
        };

        if (playersOnCourt != null)
        {
            if (playersOnCourt.TryGetValue(TeamId.Team1, out var team1))
            {
                this._playersOnCourt[TeamId.Team1] = team1.ToList();
            }

            if (playersOnCourt.TryGetValue(TeamId.Team2, out var team2))
            {
                this._playersOnCourt[TeamId.Team2] = team2.ToList();
            }
        }
    }

    /// <summary>
    /// Returns a copy, so the caller cannot change the stored list.
    /// </summary>
    public long[] Get(TeamId team)
    {
        // Only the two real teams have entries; any other value would fail the dictionary lookup,
        // so it is rejected first.
        if (team.NotIn(TeamId.Team1, TeamId.Team2))
        {
            throw new InvalidOperationException(
                Resources.UnspecifiedTeamNotSupported);
        }

        return this._playersOnCourt[team].ToArray();
    }

    public IReadOnlyDictionary<TeamId, long[]> Get()
    {
        return new ReadOnlyDictionary<TeamId, long[]>(
            this._playersOnCourt.ToDictionary(i => i.Key, i => i.Value.ToArray()));
    }

    public bool IsPlayerOnCourt(TeamId teamId, long playerId)
    {
        if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        return this._playersOnCourt[teamId].Contains(playerId);
    }

    /// <summary>
    /// Returns false and changes nothing when the player is already on court, which keeps ids
    /// unique.
    /// </summary>
    public bool Add(TeamId teamId, long playerId)
    {
        if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        if (this._playersOnCourt[teamId].Contains(playerId))
        {
            return false;
        }

        this._playersOnCourt[teamId].Add(playerId);

        return true;
    }

    public bool Remove(TeamId teamId, long playerId)
    {
        if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        // False when the player was not on court.
        return this._playersOnCourt[teamId].Remove(playerId);
    }

    public int GetOnCourtCount(TeamId teamId)
    {
        if (teamId.NotIn(TeamId.Team1, TeamId.Team2))
        {
            throw new InvalidOperationException(
                string.Format(
                    Resources.SpecifiedTeamIsNotSupported,
                    teamId));
        }

        return this._playersOnCourt[teamId].Count;
    }
}
