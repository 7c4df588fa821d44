/*
 * Sets the court location of one game action, which is identified by its action number, and then
 * stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class SetGameActionPositionCommandHandler
        : CommandHandlerBase<SetGameActionPositionCommand>
    {
        public SetGameActionPositionCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(SetGameActionPositionCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.SetGameActionFieldLocation(command.ActionNo, command.Location.ToDomain());
            Repository.Store(match);
        }
    }
}
