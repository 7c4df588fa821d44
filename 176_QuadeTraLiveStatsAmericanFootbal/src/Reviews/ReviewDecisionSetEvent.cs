/*
 * Event carrying a review decision as a non-nullable value, unlike the nullable Decision on
 * ReviewAddedEvent; the parameterless constructor leaves it at its type's default.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Reviews
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class ReviewDecisionSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "decision")] public ReviewDecision Decision { get; set; }

        public ReviewDecisionSetEvent()
        {
        }

        public ReviewDecisionSetEvent(ReviewDecision decision)
        {
            Decision = decision;
        }
    }
}
