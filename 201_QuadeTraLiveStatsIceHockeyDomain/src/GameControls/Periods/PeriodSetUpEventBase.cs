/*
 * Abstract base for period setup events. A new period starts in State NotCreated, and this class
 * adds its sequence number, period number and type.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public abstract class PeriodSetUpEventBase: PeriodStateChangedEventBase
    {
        /// <summary>
        /// Every setup event passes through here, directly or through the other constructor, so
        /// State is NotCreated at construction.
        /// </summary>
        protected PeriodSetUpEventBase() : base(PeriodState.NotCreated) { }

        /// <summary>
        /// Chains to this() first, so the state is set before the three fields. The values are
        /// stored without checks, so zero or negative numbers pass through unchanged.
        /// </summary>
        protected PeriodSetUpEventBase(int periodSequenceNumber, int periodNumber, PeriodType periodType)
            : this()
        {
            PeriodSequenceNumber = periodSequenceNumber;
            PeriodNumber = periodNumber;
            PeriodType = periodType;
        }

        [DataMember(Name = "periodSequenceNumber")]
        public int PeriodSequenceNumber { get; set; }

        [DataMember(Name = "periodNumber")]
        public int PeriodNumber { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }
    }
}
