/*
 * Records which action a video review refers to, carrying only that action's id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewReviewableActionSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public VideoReviewReviewableActionSetEvent()
        {
        }

        /// <summary>
        /// The id is stored exactly as passed.
        /// </summary>
        public VideoReviewReviewableActionSetEvent(Guid reviewableActionId)
        {
            ReviewableActionId = reviewableActionId;
        }

        [DataMember(Name = "reviewableActionId")]
        public Guid ReviewableActionId { get; set; }
    }
}
