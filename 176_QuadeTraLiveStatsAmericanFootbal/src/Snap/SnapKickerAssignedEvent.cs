/*
 * Event carrying the kicker as a PlayerOrTeam, serialized as "kicker"; the parameterless
 * constructor leaves it at its default and the other stores its argument.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapKickerAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "kicker")] public PlayerOrTeam Kicker { get; set; }

        public SnapKickerAssignedEvent()
        {
        }

        public SnapKickerAssignedEvent(PlayerOrTeam kicker)
        {
            Kicker = kicker;
        }
    }
}
