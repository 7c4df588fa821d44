/*
 * Event recording that a game action was put under video review, linked by Guid to the video
 * review action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.Common
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameActionPutUnderReviewEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public GameActionPutUnderReviewEvent()
        {
        }

        /// <summary>
        /// With the parameterless constructor instead, VideoReviewActionId stays Guid.Empty.
        /// </summary>
        public GameActionPutUnderReviewEvent(Guid videoReviewActionId)
        {
            VideoReviewActionId = videoReviewActionId;
        }

        [DataMember(Name = "videoReviewActionId")]
        public Guid VideoReviewActionId { get; set; }
    }
}
