/*
 * Passes an adjust-clock command straight to the fixture, which receives the timestamp and the
 * remaining time before and after the change.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Clock
{
    public sealed class AdjustClockCommandHandler : CommandHandlerBase<AdjustClockCommand>
    {
        public AdjustClockCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, AdjustClockCommand command)
        {
            // The remaining time before and after the adjustment and the device flag are passed
            // through unchanged.
            fixture.AdjustClock(command.TimeStampUtc, command.RemainingTimeBeforeAdjustment, command.RemainingTimeAfterAdjustment, command.FromClockDevice);
        }
    }
}
