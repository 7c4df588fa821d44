/*
 * Records a change to a video review's outcome.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewOutcomeSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public VideoReviewOutcomeSetEvent()
        {
        }

        /// <summary>
        /// Stores the outcome under the member name videoReviewOutcome, which is the same name the
        /// shared insert and edit base uses.
        /// </summary>
        public VideoReviewOutcomeSetEvent(VideoReviewOutcome outcome)
        {
            VideoReviewOutcome = outcome;
        }

        [DataMember(Name = "videoReviewOutcome")]
        public VideoReviewOutcome VideoReviewOutcome { get; set; }
    }
}
