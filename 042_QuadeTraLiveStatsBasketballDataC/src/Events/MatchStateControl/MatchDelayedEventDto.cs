/*
 * Event for a delayed match start that holds how long the delay is and why. It derives from
 * EventDto directly, so it carries no action id.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl
{
    [DataContract]
    public sealed class MatchDelayedEventDto : EventDto
    {
        [DataMember(Name = "delay")]
        public TimeSpan Delay { get; set; }

        [DataMember(Name = "delayReason")]
        public MatchStartDelayReasonDto DelayReason { get; set; }

        /// <summary>
        /// Leaves Delay at TimeSpan.Zero and FixtureId unset until they are assigned afterwards.
        /// </summary>
        public MatchDelayedEventDto()
        {
        }

        public MatchDelayedEventDto(string fixtureId, TimeSpan delay, MatchStartDelayReasonDto delayReason)
        {
            FixtureId = fixtureId;
            Delay = delay;
            DelayReason = delayReason;
        }
    }
}
