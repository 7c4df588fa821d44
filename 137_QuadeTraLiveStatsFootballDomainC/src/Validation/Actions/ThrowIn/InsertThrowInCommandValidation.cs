/*
 * Runs two checks on an inserted throw-in. It may not follow a phase break or lack a previous
 * action, and its time must fit its neighbours in the same period.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.ThrowIn;

internal class InsertThrowInCommandValidation : FootballCommandValidation<InsertThrowInCommand>
{
    public InsertThrowInCommandValidation()
    {
        AddValidation(new InsertIntoPeriodBreakValidation<ThrowInAction>());
        AddValidation(new InsertActionTimeValidation<ThrowInAction>());
    }
}
