/*
 * Records a delayed penalty placed at a position the caller chooses, within a period. It adds that
 * period and position to the clock, team and user flag held by the shared base.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class DelayedPenaltyInsertedEvent : DelayedPenaltyInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public DelayedPenaltyInsertedEvent()
        {
        }

        /// <summary>
        /// The base constructor runs first to set clock, team and flag; the period and insert
        /// position are set afterwards. The position is stored exactly as passed, so whatever order
        /// it holds is kept, whereas the called event fixes it to after.
        /// </summary>
        public DelayedPenaltyInsertedEvent(
            Guid periodId,
            GameActionRelativePosition insertPosition,
            TimeSpan gameClock,
            TeamId teamId,
            bool isUserFlagged)
            : base(gameClock,
                teamId,
                isUserFlagged)
        {
            PeriodId = periodId;
            InsertPosition = insertPosition;
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name="insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
