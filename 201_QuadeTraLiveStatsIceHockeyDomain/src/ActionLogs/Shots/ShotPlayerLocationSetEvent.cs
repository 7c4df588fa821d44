/*
 * Records where on the ice the shooting player stood. It is carried alone under the name location,
 * rather than iceLocation as in the penalty shot event.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShotPlayerLocationSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "location")]
        public IceLocation Location { get; set; }

        [ExcludeFromCodeCoverage]
        public ShotPlayerLocationSetEvent()
        {
        }

        public ShotPlayerLocationSetEvent(IceLocation location)
        {
            Location = location;
        }
    }
}
