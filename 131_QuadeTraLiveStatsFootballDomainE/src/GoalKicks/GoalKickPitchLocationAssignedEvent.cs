using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.GoalKicks
{
    /// <summary>
    /// The goal kick pitch location assigned event.
    /// </summary>
    [DataContract]
    public class GoalKickPitchLocationAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Gets or sets the pitch location.
        /// </summary>
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }
    }
}
