/*
 * Records the ice location set for a penalty shot, carried alone under the name iceLocation. The
 * parameterless form leaves it at its default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotIceLocationSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "iceLocation")]
        public IceLocation IceLocation { get; set; }

        [ExcludeFromCodeCoverage]
        public PenaltyShotIceLocationSetEvent()
        {
        }

        public PenaltyShotIceLocationSetEvent(IceLocation iceLocation)
        {
            IceLocation = iceLocation;
        }
    }
}
