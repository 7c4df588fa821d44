/*
 * Moves a set of game actions relative to a target: the command's GameActionIdsToMove, TargetId
 * and Direction go to Fixture.MoveGameActions. The base handler is given null instead of a
 * validation object.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Movement;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Movement;

public class MoveGameActionsCommandHandler : FootballCommandHandlerBase<MoveGameActionsCommand>
{
    public MoveGameActionsCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, null)
    {
    }

    protected override void Execute(MoveGameActionsCommand command, Fixture fixture)
    {
        fixture.MoveGameActions(command.GameActionIdsToMove, 
                                command.TargetId,
                                command.Direction);
    }
}
