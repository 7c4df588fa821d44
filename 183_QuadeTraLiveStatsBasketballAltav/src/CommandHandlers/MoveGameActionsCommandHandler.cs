/*
 * Loads the fixture, passes the listed game action ids and the target action id to
 * MoveGameActions, and stores the result. The reordering rules live in the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class MoveGameActionsCommandHandler : CommandHandlerBase<MoveGameActionsCommand>
    {
        public MoveGameActionsCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(MoveGameActionsCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.MoveGameActions(command.GameActionIds, command.TargetActionId);
            Repository.Store(match);
        }
    }
}
