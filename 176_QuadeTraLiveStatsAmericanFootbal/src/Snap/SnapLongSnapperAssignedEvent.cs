/*
 * Event carrying the long snapper's id as a nullable long, serialized as "longSnapperId"; it stays
 * null unless the one-argument constructor receives a value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapLongSnapperAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "longSnapperId")] public long? LongSnapperId { get; set; }

        public SnapLongSnapperAssignedEvent()
        {
        }

        public SnapLongSnapperAssignedEvent(long? longSnapperId)
        {
            LongSnapperId = longSnapperId;
        }
    }
}
