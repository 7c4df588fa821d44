/*
 * Records an edit to an existing goal, carrying the full replacement set of goal details from
 * GoalInsertedEditedEventBase. Unlike the inserted event, it has no period or insert position.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class GoalEditedEvent : GoalInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public GoalEditedEvent()
        {
        }

        /// <summary>
        /// Every argument is passed straight to the base constructor in the same order, so the two
        /// parameter lists must stay aligned when goal fields are added or reordered.
        /// </summary>
        public GoalEditedEvent(TeamId teamId, TimeSpan gameClock, Guid scoringPlayerId, Guid? primaryAssistPlayerId,
            Guid? secondaryAssistPlayerId, IceLocation scoringPlayerLocation, IceLocation primaryAssistLocation,
            IceLocation secondaryAssistLocation, NetLocation netLocation, Guid[] teamOneLineup, Guid[] teamTwoLineup,
            bool isConfirmed, bool isUserFlagged)
            : base(teamId, gameClock, scoringPlayerId, primaryAssistPlayerId, secondaryAssistPlayerId, scoringPlayerLocation,
                primaryAssistLocation, secondaryAssistLocation, netLocation, teamOneLineup, teamTwoLineup, isConfirmed, isUserFlagged)
        {
        }
    }
}
