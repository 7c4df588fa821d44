/*
 * Accepts adding a throw-in only when the shared CurrentPhaseIsInProgressValidation passes, the
 * one rule registered here.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.ThrowIn;

internal class AddThrowInCommandValidation : FootballCommandValidation<AddThrowInCommand>
{
    public AddThrowInCommandValidation()
    {
        AddValidation(new CurrentPhaseIsInProgressValidation());
    }
}
