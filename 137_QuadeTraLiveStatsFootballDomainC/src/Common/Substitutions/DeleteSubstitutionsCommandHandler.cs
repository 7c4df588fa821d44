/*
 * Deletes several substitutions by calling the fixture's generic single-action delete once per id.
 * A DeleteSubstitutionsCommandValidation is handed to the base class.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions;

internal class DeleteSubstitutionsCommandHandler : FootballCommandHandlerBase<DeleteSubstitutionsCommand>
{
    public DeleteSubstitutionsCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new DeleteSubstitutionsCommandValidation())
    {
    }

    protected override void Execute(DeleteSubstitutionsCommand command, Fixture fixture)
    {
        // Every deletion carries the same command timestamp, and an empty SubstitutionIds makes no
        // calls at all.
        foreach (var substitutionId in command.SubstitutionIds)
        {
            fixture.DeleteGameAction(substitutionId, command.TimeStampUtc);
        }
    }
}
