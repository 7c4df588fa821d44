/*
 * Gives the other team for a team id and converts a team id to the matching point modification.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Point;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions
{
    public static class TeamIdExtensions
    {
        /// <summary>
        /// Flips TeamOne to TeamTwo and TeamTwo to TeamOne. Any other value, such as an integer
        /// cast to TeamId, throws ArgumentOutOfRangeException.
        /// </summary>
        public static TeamId GetOppositeTeam(this TeamId teamId)
        {
            return teamId switch
            {
                TeamId.TeamOne => TeamId.TeamTwo,
                TeamId.TeamTwo => TeamId.TeamOne,
                _ => throw new ArgumentOutOfRangeException(
                    nameof(teamId),
                    teamId,
                    $"{teamId} is not supported. "),
            };
        }

        /// <summary>
        /// Unlike PointModificationExtensions.ToTeamId, which returns null for unmatched values,
        /// this throws for anything other than the two teams. A round trip therefore holds only for
        /// TeamOne and TeamTwo.
        /// </summary>
        public static PointModification ToPointModification(this TeamId teamId)
        {
            return teamId switch
            {
                TeamId.TeamOne => PointModification.TeamOne,
                TeamId.TeamTwo => PointModification.TeamTwo,
                _ => throw new ArgumentOutOfRangeException(
                    nameof(teamId),
                    teamId,
                    $"{teamId} is not supported. "),
            };
        }
    }
}
