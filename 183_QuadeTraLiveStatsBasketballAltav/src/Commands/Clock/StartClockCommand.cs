/*
 * Immutable data contract for starting the game clock. It holds the UTC timestamp and the
 * remaining time at start, and both are required on deserialization under camelCase names.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Clock
{
    [DataContract]
    public class StartClockCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; }

        [DataMember(IsRequired = true, Name = "remainingTime")]
        public TimeSpan RemainingTime { get; }

        public StartClockCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime timeStampUtc, TimeSpan remainingTime)
            : base(commandId, correlationId, fixtureId)
        {
            TimeStampUtc  = timeStampUtc;
            RemainingTime = remainingTime;
        }
    }
}
