/*
 * Event recording that a video review of a game action was cancelled. Both of its members are
 * nullable, so either one can be absent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.Common
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameActionVideoReviewCancelledEvent : IceHockeyEvent
    {
        /// <summary>
        /// Starts with both VideoReviewActionId and VideoReviewOutcome null. VideoReviewActionId
        /// has a private setter, so code outside the class can only read it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GameActionVideoReviewCancelledEvent()
        {
            VideoReviewActionId = default(Guid?);
            VideoReviewOutcome = default(VideoReviewOutcome?);
        }

        [DataMember(Name = "videoReviewActionId")]
        public Guid? VideoReviewActionId { get; private set; }

        [DataMember(Name = "videoReviewOutcome")]
        public VideoReviewOutcome? VideoReviewOutcome { get; set; }
    }
}
