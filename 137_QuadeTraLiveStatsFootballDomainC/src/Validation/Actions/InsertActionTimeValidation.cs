using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;

/// <summary>
/// Rejects an inserted action whose time, compared in whole seconds, falls before the action just
/// ahead of it or after the action just behind it. Neighbours in a different period are not
/// compared, and inserts next to a phase break are left to other validations.
/// </summary>
internal sealed class InsertActionTimeValidation<TGameAction> : ICommandValidation<InsertGameActionCommandBase<TGameAction>>
    where TGameAction : Commands.Actions.GameAction
{
    public void Validate(InsertGameActionCommandBase<TGameAction> command, Fixture fixture)
    {
        // The relative position is turned into a log position so that the target's Previous and
        // Next neighbours can be looked up.
        var position = CommandTranslator.Translate(command.GameActionRelativePosition);
        var target = fixture.ActionLog.GetTarget(position);

        // Make sure that we are inserting around an action in the same phase. If we are inserting in a different
        // phase we have validations that will handle this...
        if (target.Previous == null || fixture.ActionLog.IsActionInPhaseBreak(target.Previous))
        {
            // With no previous action, or with the previous action in a phase break, there is no
            // neighbour in the same phase to compare against.
            return;
        }

        // The time is resolved against the fixture at the insert position, not taken straight from
        // the command. Its period is what decides which neighbours get compared.
        var insertTime = fixture.GetInsertActionGameTime(position, command.GameAction.GameTime);

        // We want to just consider the seconds when comparing, not the ticks.
        var insertTimeSeconds = insertTime.FloorTimeToSeconds();

        // Both sides are floored to seconds before comparing, so sub-second order is ignored. For
        // example, a previous action at 10:05.7 and an insert at 10:05.2 both floor to 10:05, and
        // the insert passes.
        if (target.Previous != null && target.Previous.GameTime.Period.Id == insertTime.Period.Id &&
            target.Previous.GameTime.FloorTimeToSeconds() > insertTimeSeconds)
        {
            throw ErrorCodes.Time.InsertedActionTimeIsInconsistentWithSurroundingTimes
                .Exception(Resources.Fixture_ValidateInsertedActionTime_Inserted_action_time_is_inconsistent_with_surrounding_actions_, ExceptionType.Validation);
        }

        // Since we are doing > on the first condition, these two conditions will not be true at
        // the same time.
        if (target.Next != null && target.Next.GameTime.Period.Id == insertTime.Period.Id && target.Next.GameTime.FloorTimeToSeconds() < insertTimeSeconds)
        {
            // The next action has the same rule in the other direction. An insert at 10:06.9
            // against a next action at 10:06.1 passes, because both floor to 10:06.
            throw ErrorCodes.Time.InsertedActionTimeIsInconsistentWithSurroundingTimes
                .Exception(Resources.Fixture_ValidateInsertedActionTime_Inserted_action_time_is_inconsistent_with_surrounding_actions_, ExceptionType.Validation);
        }
    }
}
