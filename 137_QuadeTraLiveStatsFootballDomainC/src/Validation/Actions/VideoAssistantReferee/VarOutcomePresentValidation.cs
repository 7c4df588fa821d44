/*
 * Generic insert check for reviewable actions that runs ValidateOutcome on the command's Var. A
 * Var lacking an outcome, or one decided but without a reviewed action, fails, while a null Var
 * passes.
 */
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal sealed class VarOutcomePresentValidation<TGameAction> : ICommandValidation<InsertGameActionCommandBase<TGameAction>>
    where TGameAction : GameAction, IReviewable
{
    public void Validate(InsertGameActionCommandBase<TGameAction> command, Fixture fixture)
    {
        VarCommandValidations.ValidateOutcome(command.GameAction.Var);
    }
}
