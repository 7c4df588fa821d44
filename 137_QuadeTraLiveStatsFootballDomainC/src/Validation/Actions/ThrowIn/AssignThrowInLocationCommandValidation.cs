/*
 * Accepts assigning a throw-in location only when the shared CurrentPhaseIsInProgressValidation
 * passes; no other rule is registered for this command.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.ThrowIn;

internal class AssignThrowInLocationCommandValidation : FootballCommandValidation<AssignThrowInLocationCommand>
{
    public AssignThrowInLocationCommandValidation()
    {
        AddValidation(new CurrentPhaseIsInProgressValidation());
    }
}
