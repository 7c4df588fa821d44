/*
 * Sets the time of one game action, identified by its action number, through
 * Fixture.SetGameActionTime and stores the fixture. Nothing is stored if the call throws.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class SetGameActionTimeCommandHandler : CommandHandlerBase<SetGameActionTimeCommand>
    {
        public SetGameActionTimeCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(SetGameActionTimeCommand command)
        {
            var match = Repository.Get<Fixture>(command.FixtureId);
            match.SetGameActionTime(command.ActionNo, command.Time);
            Repository.Store(match);
        }
    }
}
