/*
 * Lets an edit-injury-time command through under football rules whenever the game-is-not-over
 * check passes, since it carries no other rule.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class FootballEditInjuryTimeCommandValidation : FootballCommandValidation<EditInjuryTimeCommand>
{
    public FootballEditInjuryTimeCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
    }
}
