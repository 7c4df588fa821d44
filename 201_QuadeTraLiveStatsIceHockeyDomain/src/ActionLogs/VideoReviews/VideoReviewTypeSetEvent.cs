/*
 * Records a change to a video review's type together with an optional team.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewTypeSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public VideoReviewTypeSetEvent()
        {
        }

        /// <summary>
        /// Type and team arrive in one event, so anything applying it receives both at once. A null
        /// teamId is stored as null, meaning no team.
        /// </summary>
        public VideoReviewTypeSetEvent(VideoReviewType type, TeamId? teamId)
        {
            VideoReviewType = type;
            TeamId = teamId;
        }

        [DataMember(Name = "videoReviewType")]
        public VideoReviewType VideoReviewType { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }
    }
}
