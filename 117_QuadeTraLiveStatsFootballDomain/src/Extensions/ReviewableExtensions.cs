/*
 * Blocks edits to an action under video review. It throws a DomainException with a localized
 * message while the attached review has no outcome, or once the review has overturned the action.
 * With no review, or with any other outcome, the call returns normally.
 */
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    internal static class ReviewableExtensions
    {
        public static void ValidateVarAllowsChanges(this IReviewable reviewable)
        {
            // This is checked first, so an open review always reports as in progress.
            if (reviewable.Var != null && reviewable.Var.Outcome is null)
            {
                throw ErrorCodes.VideoAssistantReferee.VarIsInProgress.Exception(
                    Resources.Fixture_ValidateVarAllowsEdit_Video_assistant_referee_decision_is_in_progress_);
            }

            if (reviewable.Var != null && reviewable.Var.Outcome == VarOutcome.ActionOverturned)
            {
                throw ErrorCodes.VideoAssistantReferee.ActionOverturnedByVar.Exception(
                    Resources.Fixture_ValidateVarAllowsEdit_Action_was_overturned_by_video_assistant_referee_);
            }
        }
    }
}
