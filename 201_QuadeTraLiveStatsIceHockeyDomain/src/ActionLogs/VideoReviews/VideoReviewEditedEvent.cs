/*
 * Records a full edit of an existing video review, taking every field value from an edit
 * container.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Containers;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewEditedEvent : VideoReviewInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public VideoReviewEditedEvent()
        {
        }

        /// <summary>
        /// The base reads all shared fields from the container, and this event adds no period or
        /// position.
        /// </summary>
        public VideoReviewEditedEvent(EditVideoReviewContainer videoReviewContainer) : base(videoReviewContainer)
        {
        }
    }
}
