/*
 * Event carrying the player id for the snap fumble as a nullable long, serialized as "playerId";
 * it stays null unless the constructor is given a value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapFumbledPlayerChangedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")] public long? PlayerId { get; set; }

        public SnapFumbledPlayerChangedEvent()
        {
        }

        public SnapFumbledPlayerChangedEvent(long? playerId)
        {
            PlayerId = playerId;
        }
    }
}
