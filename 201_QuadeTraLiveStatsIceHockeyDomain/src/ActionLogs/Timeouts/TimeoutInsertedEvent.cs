/*
 * Records a timeout added at an explicit place in a period's action log, extending the shared
 * timeout fields with the period id and an insert position.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Timeouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class TimeoutInsertedEvent : TimeoutInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public TimeoutInsertedEvent()
        {
        }

        /// <summary>
        /// The base fields are set first, and then PeriodId and InsertPosition. The position is
        /// stored as given rather than built from a previous action id as TimeoutCalledEvent does.
        /// </summary>
        public TimeoutInsertedEvent(Guid periodId, GameActionRelativePosition insertPosition, TimeoutType type, TeamId? timeoutTeamId, bool isUserFlagged, TimeSpan gameClock) : base(type, timeoutTeamId, isUserFlagged, gameClock)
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
