/*
 * Handles clock corrections: loads the Fixture by FixtureId, passes the timestamp with the
 * remaining time before and after the change, then stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Clock;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Clock
{
    public class AdjustClockCommandHandler : CommandHandlerBase<AdjustClockCommand>
    {
        public AdjustClockCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(AdjustClockCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.AdjustClock(command.TimeStampUtc, command.RemainingTimeBeforeAdjustment, command.RemainingTimeAfterAdjustment);
            // Runs only if AdjustClock returns normally, so a rejected adjustment is never stored
            // here.
            Repository.Store(fixture);
        }
    }
}
