/*
 * Records a goal inserted into the action log. It adds the target period and a position relative
 * to an existing game action to the shared goal details, which the base constructor fills in.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class GoalInsertedEvent : GoalInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public GoalInsertedEvent()
        {
        }

        /// <summary>
        /// The base constructor fills the shared goal fields first. This body then adds PeriodId
        /// and InsertPosition, which give the period and the GameActionRelativePosition (action id
        /// and relative order) where the new goal belongs.
        /// </summary>
        public GoalInsertedEvent(Guid periodId, GameActionRelativePosition insertPosition, TeamId teamId,
            TimeSpan gameClock, Guid scoringPlayerId, Guid? primaryAssistPlayerId, Guid? secondaryAssistPlayerId,
            IceLocation scoringPlayerLocation, IceLocation primaryAssistLocation, IceLocation secondaryAssistLocation,
            NetLocation netLocation, Guid[] teamOneLineup, Guid[] teamTwoLineup, bool isConfirmed, bool isUserFlagged) : base(
                teamId, gameClock, scoringPlayerId, primaryAssistPlayerId, secondaryAssistPlayerId,
                scoringPlayerLocation, primaryAssistLocation, secondaryAssistLocation, netLocation, teamOneLineup,
                teamTwoLineup, isConfirmed, isUserFlagged)
        {
            PeriodId = periodId;
            InsertPosition = insertPosition;
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
