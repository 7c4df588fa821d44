/*
 * Event carrying the snapper's id as a nullable long under the wire name "playerId" rather than a
 * snapper-specific one; it stays null unless the constructor is given a value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapperAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")] public long? PlayerId { get; set; }

        public SnapperAssignedEvent()
        {
        }

        public SnapperAssignedEvent(long? playerId)
        {
            PlayerId = playerId;
        }
    }
}
