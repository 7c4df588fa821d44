/*
 * Works like the start handler but calls Fixture.StopClock with the command's UTC timestamp,
 * remaining time and clock-device flag; the repository goes to CommandHandlerBase.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Clock;

public class StopClockCommandHandler : CommandHandlerBase<StopClockCommand>
{
    public StopClockCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, StopClockCommand command)
    {
        fixture.StopClock(command.TimeStampUtc, command.RemainingTime, command.FromClockDevice);
    }
}
