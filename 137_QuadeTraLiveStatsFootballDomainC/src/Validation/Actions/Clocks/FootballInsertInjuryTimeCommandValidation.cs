/*
 * Stacks four checks for inserting injury time under football rules: the game must not be
 * completed, the insert time must pass the shared action-time check, the phase must hold no injury
 * time yet, and the added time must not exceed the phase time.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.InjuryTime;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class FootballInsertInjuryTimeCommandValidation : FootballCommandValidation<InsertInjuryTimeCommand>
{
    public FootballInsertInjuryTimeCommandValidation()
    {
        AddValidation(new GameNotCompletedValidation());
        AddValidation(new InsertActionTimeValidation<InjuryTimeAction>());
        AddValidation(new NoInjuryTimeExistsInPhaseValidation());
        AddValidation(new AddedTimeNotGreaterThanPhaseTimeValidation());
    }
}
