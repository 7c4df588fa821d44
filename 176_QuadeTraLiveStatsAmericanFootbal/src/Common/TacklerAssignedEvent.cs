/*
 * Serializable event assigning the tackler as a PlayerOrTeam value, unlike the second-tackler
 * event, which carries only a nullable numeric identifier.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TacklerAssignedEvent : AmericanFootballEvent
    {
        public TacklerAssignedEvent()
        {
        }

        public TacklerAssignedEvent(PlayerOrTeam tackler)
        {
            Tackler = tackler;
        }

        [DataMember(Name = "tackler")]
        public PlayerOrTeam Tackler { get; set; }
    }
}
