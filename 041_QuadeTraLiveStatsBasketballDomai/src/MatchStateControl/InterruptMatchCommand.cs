/*
 * Represents a request to interrupt a match, adding an optional period time, a delay and a reason
 * to the base ids. The constructor assigns its three extra arguments unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public sealed class InterruptMatchCommand : FibaCommand
    {
        /// <summary>
        /// IsRequired means the periodTime key must appear in the payload, but its value may still
        /// be null because the type is nullable.
        /// </summary>
        [DataMember(IsRequired = true, Name = "periodTime")]
        public TimeSpan? PeriodTime { get; set; }

        [DataMember(IsRequired = true, Name = "delay")]
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// The property is serialized under the shorter key reason.
        /// </summary>
        [DataMember(IsRequired = true, Name = "reason")]
        public MatchInterruptionReason InterruptionReason { get; set; }

        public InterruptMatchCommand() : base() { }

        public InterruptMatchCommand(Guid commandId, Guid correlationId, string fixtureId, TimeSpan? periodTime, TimeSpan delay, MatchInterruptionReason reason)
            : base(commandId, correlationId, fixtureId)
        {
            this.PeriodTime = periodTime;
            this.Delay = delay;
            this.InterruptionReason = reason;
        }
    }
}
