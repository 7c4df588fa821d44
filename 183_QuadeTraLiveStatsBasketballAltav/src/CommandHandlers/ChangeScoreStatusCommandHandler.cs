/*
 * Loads the fixture and calls ChangeScoreStatus with only the clock time, because the command
 * carries no other data. It then stores the fixture, and skips that step if the call throws.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers
{
    public class ChangeScoreStatusCommandHandler : CommandHandlerBase<ChangeScoreStatusCommand>
    {
        public ChangeScoreStatusCommandHandler(IRepository repository)
            : base(repository)
        {
        }

        protected override void Execute(ChangeScoreStatusCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.ChangeScoreStatus(command.ClockTime);
            Repository.Store(fixture);
        }
    }
}
