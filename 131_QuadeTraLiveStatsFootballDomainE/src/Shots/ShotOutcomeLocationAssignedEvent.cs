using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    /// <summary>
    /// Where in its outcome zone (goal, post, wide ...) a shot ended.
    /// </summary>
    [DataContract]
    public class ShotOutcomeLocationAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "zone")]
        public ShotOutcomeZone? Zone { get; set; }

        [DataMember(Name = "locationWithinZone")]
        public Location LocationWithinZone { get; set; }
    }
}
