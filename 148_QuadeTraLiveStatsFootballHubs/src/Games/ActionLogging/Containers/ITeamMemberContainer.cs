using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    /// <summary>
    /// A container whose actions name team members.
    /// </summary>
    internal interface ITeamMemberContainer
    {
        IEnumerable<TeamMemberRef> GetTeamMembers();

        /// <summary>
        /// True when the player must be on the pitch before the action, false when he must be
        /// off it, null when the action does not say.
        /// </summary>
        bool? ShouldPlayerBeOnPitchBeforeAction(int playerId);
    }
}
