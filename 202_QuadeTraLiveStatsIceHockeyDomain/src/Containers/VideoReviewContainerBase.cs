/*
 * Shared fields of a video review request, serialized through DataContract with explicit camelCase
 * member names in the IceHockey.Events contract namespace. Subclasses add the field that tells an
 * edit from an insertion.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;


namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Containers
{
    /// <summary>
    /// Abstract, so it is only ever serialized through a subclass; the DataMember names keep the
    /// wire names fixed if properties are renamed.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
	public abstract class VideoReviewContainerBase
    {
        [DataMember(Name = "reviewableActionId")]
        public Guid ReviewableActionId { get; set; }

        [DataMember(Name = "videoReviewType")]
        public VideoReviewType VideoReviewType { get; set; }

        /// <summary>
        /// Nullable, so a review can carry no team at all.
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
