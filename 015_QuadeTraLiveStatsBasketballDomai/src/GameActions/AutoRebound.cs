/*
 * A rebound added automatically for a shot, with stricter removal and narrower change detection
 * than a user-entered rebound.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class AutoRebound : Rebound
    {
        public AutoRebound(int id, Shot shot, bool isDeadBall, GameTime reboundGameActionTime, Team team) 
            : base(id, shot, isDeadBall, reboundGameActionTime, team)
        {
        }

        /// <summary>
        /// Throws unless the shot succeeded, so a missed shot keeps its automatic rebound.
        /// </summary>
        public override void ValidateRemoval()
        {
            if (!Shot.Succeeded)
            {
                throw ErrorCode.CannotRemoveAutomaticallyAddedRebound.Exception(Resources.CannotRemoveAutomaticallyAddedRebound);
            }
        }

        /// <summary>
        /// Only team and game time are compared; playerId and isDeadBall are ignored, so changing
        /// just those reports no difference.
        /// </summary>
        public override bool DoAttributesDiffer(TeamIdDto teamId, GameTime time, long? playerId, bool isDeadBall)
        {
            return Team.Id != teamId || GameTime.CompareTo(time) != 0;
        }
    }
}
