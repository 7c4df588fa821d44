using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles stop clock commands submitted from the UI.
/// </summary>
internal class StopClockCommandHandler : FootballCommandHandlerBase<StopClockCommand>
{
    /// <summary>
    /// Initializes a new instance of the StopClockCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    /// <param name="validation">The command validation.</param>
    public StopClockCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<ClockCommand> validation) : base(repository, validation)
    {
    }

    /// <summary>
    /// The validation is typed on ClockCommand rather than StopClockCommand, so it can be shared
    /// with other clock commands.
    /// </summary>
    protected override void Execute(StopClockCommand command, Fixture fixture)
    {
        fixture.StopClock(command.TimeStampUtc, command.GameTime);
    }
}
