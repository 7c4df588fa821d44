/*
 * Records the net location set for a penalty shot, carried alone under the name netLocation. The
 * ice location has its own event.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotNetLocationSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "netLocation")]
        public NetLocation NetLocation { get; set; }

        [ExcludeFromCodeCoverage]
        public PenaltyShotNetLocationSetEvent()
        {
        }

        public PenaltyShotNetLocationSetEvent(NetLocation netLocation)
        {
            NetLocation = netLocation;
        }
    }
}
