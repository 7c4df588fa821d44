/*
 * Extension returning the opposing team: Team1 and Team2 swap, and Unspecified maps to itself.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions
{
    public static class TeamIdExtensions
    {
        public static TeamId Opponent(this TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.Unspecified:
                    return TeamId.Unspecified;
                case TeamId.Team1:
                    return TeamId.Team2;
                case TeamId.Team2:
                    return TeamId.Team1;
                // Any other value, such as an integer cast to TeamId, throws
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }
    }
}
