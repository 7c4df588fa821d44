/*
 * Sets the player on a substitution action that already exists and is found by game action id,
 * unlike registration, which works from game time and team; IsOut is passed through unchanged.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions;

internal class SetPlayerInSubstitutionCommandHandler : FootballCommandHandlerBase<SetPlayerInSubstitutionCommand>
{
    public SetPlayerInSubstitutionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new SetPlayerInSubstitutionCommandValidation())
    {
    }

    protected override void Execute(SetPlayerInSubstitutionCommand command, Fixture fixture)
    {
        fixture.SetPlayerInSubstitution(command.GameActionId, command.PlayerId, command.IsOut);
    }
}
