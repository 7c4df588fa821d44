/*
 * Event assigning the player who blocked a field goal, stored as a nullable long id under the
 * serialized name playerId; the parameterless constructor leaves it null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FieldGoalBlockedByAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        public FieldGoalBlockedByAssignedEvent()
        {
        }

        public FieldGoalBlockedByAssignedEvent(long? playerId)
        {
            PlayerId = playerId;
        }
    }
}
