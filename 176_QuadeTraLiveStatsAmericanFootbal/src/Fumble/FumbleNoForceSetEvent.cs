/*
 * Event setting a fumble's noForce flag, serialized as noForce; the parameterless constructor
 * leaves it false, the default for bool.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FumbleNoForceSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "noForce")]
        public bool NoForce { get; set; }

        public FumbleNoForceSetEvent()
        {
        }

        public FumbleNoForceSetEvent(bool noForce)
        {
            NoForce = noForce;
        }
    }
}
