/*
 * Deletes one game action by id through Fixture.DeleteAction and stores the fixture. Nothing is
 * stored if the deletion throws.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class RemoveGameActionCommandHandler : CommandHandlerBase<RemoveGameActionCommand>
    {
        public RemoveGameActionCommandHandler(IRepository repo)
            : base(repo) { }

        protected override void Execute(RemoveGameActionCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.DeleteAction(command.GameActionId);
            Repository.Store(match);
        }
    }
}
