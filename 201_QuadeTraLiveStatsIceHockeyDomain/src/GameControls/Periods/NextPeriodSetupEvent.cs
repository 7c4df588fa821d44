/*
 * Event setting up a period that follows an earlier one. It links back to that period through
 * PreviousPeriodId and records the sequence number, period number and type.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class NextPeriodSetupEvent : PeriodSetUpEventBase
    {
        [ExcludeFromCodeCoverage]
        public NextPeriodSetupEvent() { }

        /// <summary>
        /// Chains to the four-argument constructor with type Regulation. For example, (prevId, 4,
        /// 4) gives a Regulation period with sequence number 4 and period number 4.
        /// </summary>
        public NextPeriodSetupEvent(
            Guid previousPeriodId,
            int periodSequenceNumber,
            int periodNumber
        ) : this(
            previousPeriodId,
            periodSequenceNumber,
            periodNumber,
            PeriodType.Regulation
        )
        {
        }

        /// <summary>
        /// The base sets State NotCreated and stores the numbers and type before this body stores
        /// the link to the previous period.
        /// </summary>
        public NextPeriodSetupEvent(
            Guid previousPeriodId,
            int periodSequenceNumber,
            int periodNumber,
            PeriodType periodType
        ) : base(periodSequenceNumber, periodNumber, periodType)
        {
            PreviousPeriodId = previousPeriodId;
        }

        [DataMember(Name = "previousPeriodId")]
        public Guid PreviousPeriodId { get; set; }
    }
}
