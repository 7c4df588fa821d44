/*
 * Marks that the end zones were switched; it has no data members of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class EndZonesSwitchedEvent : AmericanFootballEvent
    {
        public EndZonesSwitchedEvent() { }
    }
}
