/*
 * Sets where on the pitch a logged shot was taken, on the 0 to 100 grid.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    [DataContract]
    public class ShotPitchLocationAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "location")]
        public Location Location { get; set; }
    }
}
