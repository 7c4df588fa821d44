/*
 * Records the player assigned as intercepting a pass by a nullable numeric id, serialized under
 * the key playerId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassInterceptedByAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        public PassInterceptedByAssignedEvent()
        {
        }

        public PassInterceptedByAssignedEvent(long? playerId)
        {
            // Null is accepted and stored as given.
            this.PlayerId = playerId;
        }
    }
}
