/*
 * Marks a video review as confirmed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class VideoReviewConfirmedEvent : IceHockeyEvent
    {
        [DataMember(Name = "isConfirmed")]
        public bool IsConfirmed { get; set; }

        /// <summary>
        /// This is the only constructor and it sets IsConfirmed to true, so a fresh instance always
        /// reports confirmation.
        /// </summary>
        public VideoReviewConfirmedEvent()
        {
            IsConfirmed = true;
        }
    }
}
