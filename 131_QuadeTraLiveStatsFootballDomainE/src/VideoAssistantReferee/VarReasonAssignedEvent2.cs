/*
 * Sets a review's reason in one workflow step; Reason is non-nullable, so an unset reason is the
 * enum's default value, not null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
    [DataContract]
    public class VarReasonAssignedEvent2 : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "reason")]
        public VarReason Reason { get; set; }

        [DataMember(Name = "updateTimeUtc")]
        public DateTime UpdateTimeUtc { get; set; }
    }
}
