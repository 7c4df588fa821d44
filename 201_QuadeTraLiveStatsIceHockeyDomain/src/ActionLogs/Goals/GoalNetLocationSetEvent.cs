/*
 * Sets where in the net a goal went, as a single NetLocation serialized under the name "location".
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class GoalNetLocationSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "location")]
        public NetLocation Location { get; set; }

        [ExcludeFromCodeCoverage]
        public GoalNetLocationSetEvent()
        {
        }

        /// <summary>
        /// Stores the given location as is; the parameterless constructor leaves it at its default.
        /// </summary>
        public GoalNetLocationSetEvent(NetLocation location)
        {
            Location = location;
        }
    }
}
