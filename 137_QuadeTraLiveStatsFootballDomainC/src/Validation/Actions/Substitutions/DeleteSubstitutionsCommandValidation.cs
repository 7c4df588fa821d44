/*
 * Registers no checks at all, so every delete-substitutions command passes this validation class.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;

internal class DeleteSubstitutionsCommandValidation : FootballCommandValidation<DeleteSubstitutionsCommand>
{
    public DeleteSubstitutionsCommandValidation()
    {
    }
}
