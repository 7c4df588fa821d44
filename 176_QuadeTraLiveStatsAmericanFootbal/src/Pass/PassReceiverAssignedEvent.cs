/*
 * Records the player assigned as receiver of a pass by a nullable numeric id, serialized under
 * receiverId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PassReceiverAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "receiverId")]
        public long? ReceiverId { get; set; }

        public PassReceiverAssignedEvent()
        {
        }

        public PassReceiverAssignedEvent(long? receiverId)
        {
            // A null receiverId is stored as given.
            this.ReceiverId = receiverId;
        }
    }
}
