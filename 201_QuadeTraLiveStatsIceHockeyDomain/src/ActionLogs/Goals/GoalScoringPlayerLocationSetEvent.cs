/*
 * Sets the ice location of the goal's scoring player as a single-field change, using the same
 * IceLocation type as the goal event's own Location.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class GoalScoringPlayerLocationSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "location")]
        public IceLocation Location { get; set; }

        [ExcludeFromCodeCoverage]
        public GoalScoringPlayerLocationSetEvent()
        {
        }

        public GoalScoringPlayerLocationSetEvent(IceLocation location)
        {
            Location = location;
        }
    }
}
