/*
 * Removes one player from an existing substitution action rather than deleting the whole
 * substitution. Execute passes the substitution's action id, the player id and the UTC timestamp
 * to Fixture.DeletePlayerFromSubstitution. The base class receives a
 * DeletePlayerFromSubstitutionCommandValidation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions;

internal class DeletePlayerFromSubstitutionCommandHandler : FootballCommandHandlerBase<DeletePlayerFromSubstitutionCommand>
{
    public DeletePlayerFromSubstitutionCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new DeletePlayerFromSubstitutionCommandValidation())
    {
    }

    protected override void Execute(DeletePlayerFromSubstitutionCommand command, Fixture fixture)
    {
        fixture.DeletePlayerFromSubstitution(command.GameActionId, command.PlayerId, command.TimeStampUtc);
    }
}
