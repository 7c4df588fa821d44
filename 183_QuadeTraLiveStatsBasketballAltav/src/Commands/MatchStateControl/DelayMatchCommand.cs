/*
 * Adds a required delay length and a required MatchStartDelayReason to the ids handled by the
 * AltavelCommand base, and stores both without checks.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class DelayMatchCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "delay")]
        public TimeSpan Delay { get; }

        /// <summary>
        /// The serialized key is "delayReason" even though the property is named StartDelayReason,
        /// so payloads must use that key.
        /// </summary>
        [DataMember(IsRequired = true, Name = "delayReason")]
        public MatchStartDelayReason StartDelayReason { get; }

        public DelayMatchCommand(Guid commandId, Guid correlationId, string fixtureId, TimeSpan delay, MatchStartDelayReason startDelayReason)
            : base(commandId, correlationId, fixtureId)
        {
            // A zero or negative TimeSpan is accepted here as it is.
            Delay = delay;
            StartDelayReason = startDelayReason;
        }
    }
}
