/*
 * Records a shot added at an explicit place in a period's action log, extending the shared shot
 * fields with the period id and a relative position supplied by the caller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShotInsertedEvent : ShotInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public ShotInsertedEvent()
        {
        }

        /// <summary>
        /// The base constructor runs first and fills the shot fields, and then PeriodId and
        /// InsertPosition are set. ShotAttemptedEvent always builds an After position, but here the
        /// position is stored exactly as passed, with any Order and any reference action.
        /// </summary>
        public ShotInsertedEvent(
            Guid periodId,
            GameActionRelativePosition insertPosition,
            IceLocation location,
            TeamId teamId,
            ShotOutcome outcome,
            TimeSpan gameClock,
            Guid playerId,
            Guid? blockedByPlayerId, 
            bool isUserFlagged
            ) : base(location, teamId, outcome, gameClock, playerId, blockedByPlayerId, isUserFlagged)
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
