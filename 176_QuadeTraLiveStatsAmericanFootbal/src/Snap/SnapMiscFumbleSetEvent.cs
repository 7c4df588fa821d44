/*
 * Event carrying the MiscFumble flag, serialized as "miscFumble"; the parameterless constructor
 * leaves it false and the other stores its argument.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SnapMiscFumbleSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "miscFumble")] public bool MiscFumble { get; set; }

        public SnapMiscFumbleSetEvent()
        {
        }

        public SnapMiscFumbleSetEvent(bool miscFumble)
        {
            MiscFumble = miscFumble;
        }
    }
}
