/*
 * Records a penalty inserted into the action log. It adds the period and the position relative to
 * an existing game action to the clock, fouls and flag held by the shared base.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyInsertedEvent : PenaltyInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public PenaltyInsertedEvent()
        {
        }

        /// <summary>
        /// The base constructor sets the clock, fouls and flag first, and this body then adds the
        /// period and the insert position.
        /// </summary>
        public PenaltyInsertedEvent(Guid periodId, GameActionRelativePosition insertPosition, TimeSpan gameClock,
         Foul[] fouls, bool isUserFlagged) : base(gameClock, fouls, isUserFlagged)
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
