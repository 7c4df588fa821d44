/*
 * Lets an add-injury-time command through under football rules as long as the game-not-completed
 * check passes, since no other rule is registered.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class FootballAddInjuryTimeCommandValidation : FootballCommandValidation<AddInjuryTimeCommand>
{
    public FootballAddInjuryTimeCommandValidation()
    {
        AddValidation(new GameNotCompletedValidation());
    }
}
