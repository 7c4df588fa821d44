/*
 * Maps each of the two team ids to the other one.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension
{
    public static class TeamIdExtensions
    {
        /// <summary>
        /// Any value other than TeamOne or TeamTwo throws NotSupportedException rather than
        /// returning a default.
        /// </summary>
        public static TeamId GetOppositeTeam(this TeamId teamId)
        {
            return teamId switch
            {
                TeamId.TeamOne => TeamId.TeamTwo,
                TeamId.TeamTwo => TeamId.TeamOne,
                _ => throw new NotSupportedException("TeamId is not supported. " + teamId),
            };
        }
    }
}
