/*
 * Checks an edited VAR in two steps. ValidateOutcome first applies the outcome and link rules.
 * Then, when the edit names an action under review, the stored VAR action and that action must
 * share a period.
 */
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal class EditVarCommandValidation : FootballCommandValidation<EditVarCommand>
{
    public EditVarCommandValidation()
    {
        AddValidation(ValidateVar);
    }

    private static void ValidateVar(EditVarCommand command, Fixture fixture)
    {
        VarCommandValidations.ValidateOutcome(command.GameAction);

        // Without an ActionUnderReviewId no period check runs. The period comes from the logged
        // VarAction, not from any time in the edit.
        if (command.GameAction.ActionUnderReviewId.HasValue)
        {
            var actionUnderReview = fixture.ActionLog.GetGameAction(command.GameAction.ActionUnderReviewId.Value);

            VarCommandValidations.ValidateLinkedActionPeriodsAreSame(
                fixture.ActionLog.GetGameAction<VarAction>(command.GameActionId),
                actionUnderReview);
        }
    }
}
