/*
 * Validates removing a player from a substitution with the single shared GameIsNotOverValidation,
 * so the command passes only when that check does.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;

internal class DeletePlayerFromSubstitutionCommandValidation : FootballCommandValidation<DeletePlayerFromSubstitutionCommand>
{
    public DeletePlayerFromSubstitutionCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
    }
}
