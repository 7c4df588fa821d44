/*
 * Records a video review in a period, linked by id to the reviewed action, and judges it finished
 * from the fields that are filled in.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public class VideoReviewAction : GameAction
    {
        public VideoReviewAction(Guid id, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber)
            : base(id, ActionType.VideoReview, periodId, gameClock, periodSequenceNumber, periodNumber, periodType, actionNumber)
        {
        }

        public Guid? ReviewableActionId { get; set; }
        public VideoReviewType? VideoReviewType { get; set; }

        public TeamId? TeamId { get; set; }

        public VideoReviewActionType? VideoReviewActionType { get; set; }
        public VideoReviewOutcome? VideoReviewOutcome { get; set; }

        public bool IsConfirmed { get; set; }

        /// <summary>
        /// Finished only when the review is confirmed and the reviewed action id, action type,
        /// review type and outcome are all set. A FaceOffReview also needs TeamId, while other
        /// review types do not.
        /// </summary>
        public override bool IsWorkflowFinished =>
            IsConfirmed && (ReviewableActionId != null) && VideoReviewActionType != null &&
            (VideoReviewType != null && ((VideoReviewType != Domain.Shared.Enums.VideoReviewType.FaceOffReview) || TeamId != null
            )&& VideoReviewOutcome != null);

    }
}
