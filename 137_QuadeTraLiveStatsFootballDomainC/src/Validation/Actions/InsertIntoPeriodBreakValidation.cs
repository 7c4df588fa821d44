/*
 * Rejects an insert whose target position has no previous action or whose previous action lies in
 * a phase break. It resolves the command's relative position to a target in the action log. It
 * passes only when that previous action exists and is outside a break; every other case throws a
 * validation exception.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;

internal sealed class InsertIntoPeriodBreakValidation<TGameAction> : ICommandValidation<InsertGameActionCommandBase<TGameAction>>
    where TGameAction : Commands.Actions.GameAction
{
    public void Validate(InsertGameActionCommandBase<TGameAction> command, Fixture fixture)
    {
        var position = CommandTranslator.Translate(command.GameActionRelativePosition);
        var target = fixture.ActionLog.GetTarget(position);

        // With no previous action the insert is refused, just like one that follows a phase break.
        if (target.Previous != null && !fixture.ActionLog.IsActionInPhaseBreak(target.Previous))
        {
            return;
        }

        throw ErrorCodes.Time.ActionCannotBeInsertedInPeriodBreaks
            .Exception(Resources.Fixture_ValidateInsertedActionTime_Action_cannot_be_inserted_in_period_breaks, ExceptionType.Validation);
    }
}
