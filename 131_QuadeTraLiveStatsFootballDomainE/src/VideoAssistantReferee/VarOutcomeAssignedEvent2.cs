/*
 * Sets a review's outcome as one workflow step, with its own UpdateTimeUtc; both are filled by
 * property, as there is no constructor.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
    [DataContract]
    public class VarOutcomeAssignedEvent2 : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "outcome")]
        public VarOutcome Outcome { get; set; }

        [DataMember(Name = "updateTimeUtc")]
        public DateTime UpdateTimeUtc { get; set; }
    }
}
