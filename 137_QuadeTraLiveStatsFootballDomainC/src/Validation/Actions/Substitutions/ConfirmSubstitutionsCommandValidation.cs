/*
 * Validates confirming substitutions with one shared check, GameIsNotOverValidation, so the
 * command passes only when that check passes.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;

internal class ConfirmSubstitutionsCommandValidation : FootballCommandValidation<ConfirmSubstitutionsCommand>
{
    public ConfirmSubstitutionsCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
    }
}
