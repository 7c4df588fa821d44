/*
 * Allows putting an action on hold only when it can be held. The constructor registers one check
 * with the base class. That check looks up the command's action in the log as IHoldable and throws
 * a validation error when the lookup yields null.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;

internal class PutGameActionOnHoldCommandValidation : FootballCommandValidation<PutGameActionOnHoldCommand>
{
    public PutGameActionOnHoldCommandValidation()
    {
        AddValidation(ValidateCanPutOnHold);
    }

    public void ValidateCanPutOnHold(PutGameActionOnHoldCommand command, Fixture fixture)
    {
        var action = fixture.ActionLog.GetGameActionAs<IHoldable>(command.GameActionId);
        // Only a null lookup result fails; any non-null holdable action passes.
        if (action == null)
        {
            throw ErrorCodes.GameAction.GameActionCanNotBeOnHold
                .Exception(Resources.ActionOnHoldValidation_Validate_Given_action_cannot_be_put_on_hold_, ExceptionType.Validation);
        }
    }
}
