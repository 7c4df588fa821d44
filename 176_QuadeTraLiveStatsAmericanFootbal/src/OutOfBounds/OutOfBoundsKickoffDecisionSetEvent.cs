/*
 * Records the decision chosen for an out-of-bounds kickoff as a single serialized value.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class OutOfBoundsKickoffDecisionSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "decision")]
        public OutOfBoundsKickoffDecision Decision { get; set; }

        public OutOfBoundsKickoffDecisionSetEvent()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves Decision at its type's default, and this one sets
        /// it from the argument.
        /// </summary>
        public OutOfBoundsKickoffDecisionSetEvent(OutOfBoundsKickoffDecision decision)
        {
            this.Decision = decision;
        }
    }
}
