/*
 * Sets the outcome of a shot already in the log, named by GameActionId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    [DataContract]
    public class ShotOutcomeAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "shotOutcome")]
        public ShotOutcome ShotOutcome { get; set; }
    }
}
