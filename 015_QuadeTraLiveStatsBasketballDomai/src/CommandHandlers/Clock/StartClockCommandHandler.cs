/*
 * The constructor hands the Fixture repository to CommandHandlerBase. Execute only forwards the
 * command's UTC timestamp, remaining time and clock-device flag to Fixture.StartClock.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Clock;

public class StartClockCommandHandler : CommandHandlerBase<StartClockCommand>
{
    public StartClockCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, StartClockCommand command)
    {
        fixture.StartClock(command.TimeStampUtc, command.RemainingTime, command.FromClockDevice);
    }
}
