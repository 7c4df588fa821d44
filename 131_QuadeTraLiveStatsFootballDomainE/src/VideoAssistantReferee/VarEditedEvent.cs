/*
 * Edited video review. The action under review, the reason and the outcome may each be null,
 * unlike the non-nullable values of the single-field assignment events.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
    [DataContract]
    public class VarEditedEvent : GameActionEditEvent
    {
        [DataMember(Name = "actionUnderReviewId")]
        public int? ActionUnderReviewId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "reason")]
        public VarReason? Reason { get; set; }

        [DataMember(Name = "outcome")]
        public VarOutcome? Outcome { get; set; }
    }
}
