/*
 * Event carrying a non-nullable SnapFormation, serialized as "formation"; the parameterless
 * constructor leaves it at its default and the other stores its argument.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapFormationSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "formation")] public SnapFormation Formation { get; set; }

        public SnapFormationSetEvent()
        {
        }

        public SnapFormationSetEvent(SnapFormation formation)
        {
            Formation = formation;
        }
    }
}
