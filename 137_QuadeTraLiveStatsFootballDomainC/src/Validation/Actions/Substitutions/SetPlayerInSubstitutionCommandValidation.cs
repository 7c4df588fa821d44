/*
 * Setting the incoming player on a substitution is gated only by the check that the game is not
 * over.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions
{
    internal class SetPlayerInSubstitutionCommandValidation : FootballCommandValidation<SetPlayerInSubstitutionCommand>
    {
        public SetPlayerInSubstitutionCommandValidation()
        {
            AddValidation(new GameIsNotOverValidation());
        }
    }
}
