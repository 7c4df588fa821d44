/*
 * Maps the two TeamId values to each other and to the numbers 1 and 2. Any other TeamId value,
 * such as one cast from an integer, throws NotSupportedException with that value in the message.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions
{
    public static class TeamIdExtensions
    {
        /// <summary>
        /// Swaps TeamOne and TeamTwo, so applying it twice returns the input.
        /// </summary>
        public static TeamId GetOppositeTeam(this TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.TeamOne:
                    return TeamId.TeamTwo;
                case TeamId.TeamTwo:
                    return TeamId.TeamOne;
                default:
                    {
                        throw new NotSupportedException("TeamId is not supported. " + teamId);
                    }
            }
        }

        /// <summary>
        /// TeamOne gives 1 and TeamTwo gives 2, set by the switch rather than by the enum's
        /// underlying integers.
        /// </summary>
        public static int GetTeamNumber(this TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.TeamOne:
                    return 1;
                case TeamId.TeamTwo:
                    return 2;
                default:
                    {
                        throw new NotSupportedException("TeamId is not supported. " + teamId);
                    }
            }
        }
    }
}
