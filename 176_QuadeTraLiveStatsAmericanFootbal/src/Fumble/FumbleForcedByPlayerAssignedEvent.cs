/*
 * Event naming the player who forced a fumble, as a nullable long id serialized under playerId;
 * without a constructor argument it stays null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FumbleForcedByPlayerAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "playerId")]
        public long? PlayerId { get; set; }

        public FumbleForcedByPlayerAssignedEvent()
        {
        }

        public FumbleForcedByPlayerAssignedEvent(long? playerId)
        {
            PlayerId = playerId;
        }
    }
}
