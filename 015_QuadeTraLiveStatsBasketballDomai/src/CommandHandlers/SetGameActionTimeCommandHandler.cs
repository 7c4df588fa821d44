using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
    public class SetGameActionTimeCommandHandler : CommandHandlerBase<SetGameActionTimeCommand>
    {
        public SetGameActionTimeCommandHandler(IRepository repo) : base(repo)
        { }

        /// <summary>
        /// Re-times one game action, then persists the fixture.
        /// </summary>
        protected override void Execute(SetGameActionTimeCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);

            fixture.SetGameActionTime(command.ActionNo, command.Time);

            Repository.Store(fixture);
        }
    }
}
