/*
 * Carries three required values besides the base ids: the period time at which play stopped, a
 * delay length and a MatchInterruptionReason. The constructor copies them into get-only properties
 * without checks.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class InterruptMatchCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "periodTime")]
        public TimeSpan PeriodTime { get; }

        [DataMember(IsRequired = true, Name = "delay")]
        public TimeSpan Delay { get; }

        /// <summary>
        /// The serialized key is "reason", while the property and the constructor parameter use
        /// longer names.
        /// </summary>
        [DataMember(IsRequired = true, Name = "reason")]
        public MatchInterruptionReason InterruptionReason { get; }

        public InterruptMatchCommand(Guid commandId, Guid correlationId, string fixtureId, TimeSpan periodTime, TimeSpan delay, MatchInterruptionReason reason)
            : base(commandId, correlationId, fixtureId)
        {
            // PeriodTime and Delay are separate TimeSpans, and nothing here relates one to the
            // other or keeps either positive.
            PeriodTime = periodTime;
            Delay = delay;
            InterruptionReason = reason;
        }
    }
}
