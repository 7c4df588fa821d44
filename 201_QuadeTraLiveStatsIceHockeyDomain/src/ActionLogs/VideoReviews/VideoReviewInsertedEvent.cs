/*
 * Records a video review added at an explicit place in a period's action log, taking all its
 * values from an insert container.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Containers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewInsertedEvent : VideoReviewInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public VideoReviewInsertedEvent()
        {
        }

        /// <summary>
        /// The base copies the shared fields first, and then PeriodId and InsertPosition are read
        /// from the same container and stored as they are.
        /// </summary>
        public VideoReviewInsertedEvent(InsertVideoReviewContainer videoReviewContainer) : base(videoReviewContainer)
        {
            PeriodId = videoReviewContainer.PeriodId;
            InsertPosition = videoReviewContainer.InsertPosition;
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
