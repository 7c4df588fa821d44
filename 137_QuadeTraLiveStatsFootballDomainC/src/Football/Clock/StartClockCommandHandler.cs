/*
 * Starts the match clock at the command's game time. The attribute on Execute lists the second
 * half, both extra-time periods and the penalty shootout as allowed statuses, and the injected
 * validation is typed for ClockCommand.
 */
using QuadeTra.LiveStats.Core.Attributes;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Clock;

public class StartClockCommandHandler : FootballCommandHandlerBase<StartClockCommand>
{
    public StartClockCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<ClockCommand> validation)
        : base(repository, validation)
    {
    }

    [ValidateFixtureStatus(AllowedStatus.SecondHalf, AllowedStatus.ExtraFirst, AllowedStatus.ExtraSecond, AllowedStatus.InPenaltyShootout)]
    protected override void Execute(StartClockCommand command, Fixture fixture)
    {
        // An open interruption is cancelled before the clock starts, using the same timestamp.
        if (fixture.IsGameInterrupted)
        {
            fixture.CancelGameInterruption(command.TimeStampUtc);
        }

        fixture.StartClock(command.TimeStampUtc, command.GameTime);
    }
}
