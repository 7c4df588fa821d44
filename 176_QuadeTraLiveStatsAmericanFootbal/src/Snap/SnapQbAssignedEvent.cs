/*
 * Event carrying QbId as a nullable long under the same wire name, "qbId", that SnapAddedEvent
 * uses; it stays null unless the constructor argument sets it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapQbAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "qbId")] public long? QbId { get; set; }

        public SnapQbAssignedEvent()
        {
        }

        public SnapQbAssignedEvent(long? qbId)
        {
            QbId = qbId;
        }
    }
}
