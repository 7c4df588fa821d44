/*
 * Records the player assigned as assisting a sack on a pass, by a nullable numeric id serialized
 * under playerId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassSackAssistedByAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        public PassSackAssistedByAssignedEvent()
        {
        }

        public PassSackAssistedByAssignedEvent(long? playerId)
        {
            // Null is accepted and stored as given.
            this.PlayerId = playerId;
        }
    }
}
