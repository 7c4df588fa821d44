/*
 * Attaches a player to a shot already recorded and found by its game action id; the handler builds
 * its own AllocateShotToPlayerCommandValidation for the base class rather than taking one from the
 * caller.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Shots;

internal class AllocateShotToPlayerCommandHandler : FootballCommandHandlerBase<AllocateShotToPlayerCommand>
{
    public AllocateShotToPlayerCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AllocateShotToPlayerCommandValidation())
    {
    }

    protected override void Execute(AllocateShotToPlayerCommand command, Fixture fixture)
    {
        fixture.AllocateShotToPlayer(command.GameActionId, command.PlayerId);
    }
}
