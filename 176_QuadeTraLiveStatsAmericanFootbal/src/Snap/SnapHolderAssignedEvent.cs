/*
 * Event carrying the snap holder's id as a nullable long, serialized as "holderId"; the
 * parameterless constructor leaves it null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapHolderAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "holderId")] public long? HolderId { get; set; }

        public SnapHolderAssignedEvent()
        {
        }

        public SnapHolderAssignedEvent(long? holderId)
        {
            HolderId = holderId;
        }
    }
}
