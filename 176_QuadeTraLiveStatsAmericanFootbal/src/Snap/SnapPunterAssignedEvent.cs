/*
 * Event carrying the punter as a PlayerOrTeam, serialized as "punter"; as in
 * SnapKickerAssignedEvent, the parameterless constructor leaves it at its default value.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapPunterAssignedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "punter")] public PlayerOrTeam Punter { get; set; }

        public SnapPunterAssignedEvent()
        {
        }

        public SnapPunterAssignedEvent(PlayerOrTeam punter)
        {
            Punter = punter;
        }
    }
}
