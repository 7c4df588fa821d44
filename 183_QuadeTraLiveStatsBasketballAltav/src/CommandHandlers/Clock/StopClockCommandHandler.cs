/*
 * Stops a fixture's clock with the same load, call and store sequence as starting it, where
 * StopClock takes the UTC timestamp and remaining time.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Clock;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Clock
{
    public class StopClockCommandHandler : CommandHandlerBase<StopClockCommand>
    {
        public StopClockCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(StopClockCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.StopClock(command.TimeStampUtc, command.RemainingTime);
            // Skipped when StopClock throws, so this handler stores nothing for a failed stop.
            Repository.Store(fixture);
        }
    }
}
