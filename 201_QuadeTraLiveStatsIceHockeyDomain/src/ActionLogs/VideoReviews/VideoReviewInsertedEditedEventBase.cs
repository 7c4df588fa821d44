/*
 * Holds the video review fields shared by the insert and edit events, copying them from a
 * container instead of from separate arguments. The base constructor reads the reviewed action id,
 * review type, optional team, action type, outcome, confirmation, user flag and clock, so each
 * subclass only reads the extra container members it needs.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Containers;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews
{
    [DataContract(Namespace = "IceHockey.Events")]
    public abstract class VideoReviewInsertedEditedEventBase : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        protected VideoReviewInsertedEditedEventBase()
        {
        }

        /// <summary>
        /// Reads eight properties from the container and stores them as they are. The container is
        /// dereferenced directly, so passing null throws a NullReferenceException before any field
        /// is set.
        /// </summary>
        protected VideoReviewInsertedEditedEventBase(VideoReviewContainerBase videoReviewContainer)
        {
            ReviewableActionId = videoReviewContainer.ReviewableActionId;
            VideoReviewType = videoReviewContainer.VideoReviewType;
            TeamId = videoReviewContainer.TeamId;
            VideoReviewActionType = videoReviewContainer.VideoReviewActionType;
            VideoReviewOutcome = videoReviewContainer.VideoReviewOutcome;
            IsConfirmed = videoReviewContainer.IsConfirmed;
            IsUserFlagged = videoReviewContainer.IsUserFlagged;
            GameClock = videoReviewContainer.GameClock;
        }

        [DataMember(Name = "reviewableActionId")]
        public Guid ReviewableActionId { get; set; }

        [DataMember(Name = "videoReviewType")]
        public VideoReviewType VideoReviewType { get; set; }

        /// <summary>
        /// Nullable, so a review may be recorded without a team.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        [DataMember(Name = "videoReviewActionType")]
        public VideoReviewActionType VideoReviewActionType { get; set; }

        [DataMember(Name = "videoReviewOutcome")]
        public VideoReviewOutcome VideoReviewOutcome { get; set; }

        [DataMember(Name = "isConfirmed")]
        public bool IsConfirmed { get; set; }

        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
