/*
 * Starts a fixture's clock by loading the Fixture, calling StartClock with the UTC timestamp and
 * remaining time, and storing the fixture again.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Clock;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Clock
{
    public class StartClockCommandHandler : CommandHandlerBase<StartClockCommand>
    {
        public StartClockCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(StartClockCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // Remaining time is passed as given; this handler does no check of its own.
            fixture.StartClock(command.TimeStampUtc, command.RemainingTime);
            Repository.Store(fixture);
        }
    }
}
