using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles set clock commands submitted from the UI.
/// </summary>
internal class SetClockCommandHandler : FootballCommandHandlerBase<SetClockCommand>
{
    /// <summary>
    /// Initializes a new instance of the SetClockCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    /// <param name="validation">The command validation.</param>
    public SetClockCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<SetClockCommand> validation) : base(repository, validation)
    {
    }

    /// <summary>
    /// Passing the previous game time as well as the new one lets the Fixture set the clock against
    /// the value the operator saw.
    /// </summary>
    protected override void Execute(SetClockCommand command, Fixture fixture)
    {
        fixture.SetClock(command.TimeStampUtc, command.PreviousGameTime, command.GameTime);
    }
}
