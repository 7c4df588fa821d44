/*
 * Represents a request to delay a match start, adding how long and why to the base ids. Both
 * values are marked IsRequired, so a payload missing either key fails to deserialize.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl
{
    [DataContract]
    public class DelayMatchCommand : FibaCommand
    {
        [DataMember(IsRequired = true, Name = "delay")]
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// The serialized key is delayReason, not the property name, so clients must send that key.
        /// </summary>
        [DataMember(IsRequired = true, Name = "delayReason")]
        public MatchStartDelayReason StartDelayReason { get; set; }

        public DelayMatchCommand() : base() { }

        public DelayMatchCommand(Guid commandId, Guid correlationId, string fixtureId, TimeSpan delay, MatchStartDelayReason startDelayReason)
            : base(commandId, correlationId, fixtureId)
        {
            this.Delay = delay;
            this.StartDelayReason = startDelayReason;
        }
    }
}
