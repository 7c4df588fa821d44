/*
 * Blocks updates to an action whose attached VAR is undecided or has overturned it. The action is
 * fetched as IReviewable. An action with no VAR passes, and so does one whose VAR has an outcome
 * that is neither null nor ActionOverturned.
 */
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal class VarAllowsChangesValidation : ICommandValidation<UpdateGameActionCommandBase>
{
    public void Validate(UpdateGameActionCommandBase command, Fixture fixture)
    {
        var actionUnderReview = fixture.ActionLog.GetGameActionAs<IReviewable>(command.GameActionId);

        // A null Outcome means no decision yet, so the action stays locked until an outcome is
        // assigned.
        if (actionUnderReview.Var != null && actionUnderReview.Var.Outcome == null)
        {
            throw ErrorCodes.VideoAssistantReferee.ActionCanNotBeChangedDuringVarDecisionPending
                .Exception(Resources.Fixture_ValidateVarAllowsEdit_Video_assistant_referee_decision_is_in_progress_, ExceptionType.Validation);
        }

        // Any other non-null outcome, such as ActionStands, falls through and allows the change.
        if (actionUnderReview.Var != null && actionUnderReview.Var.Outcome == VarOutcome.ActionOverturned)
        {
            throw ErrorCodes.VideoAssistantReferee.ActionCanNotBeChangedExceptVarEdit
                .Exception(Resources.Fixture_ValidateVarAllowsEdit_Action_was_overturned_by_video_assistant_referee_, ExceptionType.Validation);
        }
    }
}
