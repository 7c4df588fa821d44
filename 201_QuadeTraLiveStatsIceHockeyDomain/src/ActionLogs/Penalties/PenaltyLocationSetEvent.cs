/*
 * Sets the ice location where a penalty occurred, as a single IceLocation serialized under the
 * name "location".
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyLocationSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "location")]
        public IceLocation Location { get; set; }

        [ExcludeFromCodeCoverage]
        public PenaltyLocationSetEvent()
        {
        }

        /// <summary>
        /// Stores the given location as is; the parameterless constructor leaves it at its default.
        /// </summary>
        public PenaltyLocationSetEvent(IceLocation location)
        {
            Location = location;
        }
    }
}
