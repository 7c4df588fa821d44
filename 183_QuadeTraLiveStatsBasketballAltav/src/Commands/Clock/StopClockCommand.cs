/*
 * Immutable data contract for stopping the game clock. It holds the UTC timestamp and the
 * remaining time, and both must be present in serialized input under camelCase names.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Clock
{
    [DataContract]
    public class StopClockCommand : AltavelCommand
    {
        /// <summary>
        /// The UTC timestamp is required and travels as timeStampUtc, matching the start and adjust
        /// commands.
        /// </summary>
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; }

        // remaining time when the clock stops
        [DataMember(IsRequired = true, Name = "remainingTime")]
        public TimeSpan RemainingTime { get; }

        public StopClockCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime timeStampUtc, TimeSpan remainingTime)
            : base(commandId, correlationId, fixtureId)
        {
            TimeStampUtc  = timeStampUtc;
            RemainingTime = remainingTime;
        }
    }
}
