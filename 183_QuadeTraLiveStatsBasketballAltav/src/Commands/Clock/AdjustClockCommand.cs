/*
 * Immutable data contract for a clock correction. It carries the time of the adjustment and the
 * remaining time before and after it, along with the id, correlation id and fixture id that go to
 * the base command.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Clock
{
    [DataContract]
    public class AdjustClockCommand : AltavelCommand
    {
        /// <summary>
        /// IsRequired makes DataContractSerializer reject payloads that lack the member, and Name
        /// sets the camelCase wire name.
        /// </summary>
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; }

        /// <summary>
        /// The two remaining times together record the size of the correction. For example, a
        /// before value of 05:00 and an after value of 04:30 describe a 30-second change.
        /// </summary>
        [DataMember(IsRequired = true, Name = "remainingTimeBeforeAdjustment")]
        public TimeSpan RemainingTimeBeforeAdjustment { get; }

        [DataMember(IsRequired = true, Name = "remainingTimeAfterAdjustment")]
        public TimeSpan RemainingTimeAfterAdjustment { get; }

        public AdjustClockCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            DateTime timeStampUtc,
            TimeSpan remainingTimeBeforeAdjustment,
            TimeSpan remainingTimeAfterAdjustment)
            : base(commandId, correlationId, fixtureId)
        {
            TimeStampUtc                  = timeStampUtc;
            RemainingTimeBeforeAdjustment = remainingTimeBeforeAdjustment;
            RemainingTimeAfterAdjustment  = remainingTimeAfterAdjustment;
        }
    }
}
