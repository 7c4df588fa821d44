/*
 * Records a change to a video review's action type, carrying only the new value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewActionTypeSetEvent : IceHockeyEvent
    {
        /// <summary>
        /// The empty constructor leaves VideoReviewActionType at the enum's default until the
        /// setter assigns it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VideoReviewActionTypeSetEvent()
        {
        }

        public VideoReviewActionTypeSetEvent(VideoReviewActionType videoReviewActionType)
        {
            VideoReviewActionType = videoReviewActionType;
        }

        [DataMember(Name = "videoReviewActionType")]
        public VideoReviewActionType VideoReviewActionType { get; set; }
    }
}
