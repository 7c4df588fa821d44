/*
 * Maps a team to its opponent and keeps None as None. The nullable overload passes null through
 * unchanged. Values outside the three named members throw ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Extensions;

public static class TeamIdExtensions
{
    public static TeamId? Opponent(this TeamId? teamId) => teamId?.Opponent();
    
    public static TeamId Opponent(this TeamId teamId)
    {
        switch (teamId)
        {
            case TeamId.None: return TeamId.None;
            case TeamId.TeamOne: return TeamId.TeamTwo;
            case TeamId.TeamTwo: return TeamId.TeamOne;
            default: throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
        }
    }
}
