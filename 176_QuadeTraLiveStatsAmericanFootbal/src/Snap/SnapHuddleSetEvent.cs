/*
 * Event carrying a non-nullable IsHuddle flag, unlike the nullable one on SnapAddedEvent; it stays
 * false unless the one-argument constructor sets it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapHuddleSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "isHuddle")] public bool IsHuddle { get; set; }

        public SnapHuddleSetEvent()
        {
        }

        public SnapHuddleSetEvent(bool isHuddle)
        {
            IsHuddle = isHuddle;
        }
    }
}
