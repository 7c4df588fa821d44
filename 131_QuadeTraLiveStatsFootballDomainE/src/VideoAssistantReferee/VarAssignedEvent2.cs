using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
    /// <summary>
    /// The action a video review looks at; null when it looks at none.
    /// </summary>
    [DataContract]
    public class VarAssignedEvent2 : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "actionUnderReviewId")]
        public int? ActionUnderReviewId { get; set; }

        [DataMember(Name = "updateTimeUtc")]
        public DateTime UpdateTimeUtc { get; set; }
    }
}
