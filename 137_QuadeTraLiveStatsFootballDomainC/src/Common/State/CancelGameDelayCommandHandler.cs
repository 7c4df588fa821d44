using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles cancel game 'delay' commands submitted from the UI.
/// </summary>
internal class CancelGameDelayCommandHandler : FootballCommandHandlerBase<CancelGameDelayCommand>
{
    /// <summary>
    /// Initializes a new instance of the CancelGameDelayCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public CancelGameDelayCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new CancelGameDelayCommandValidation())
    {
    }

    /// <summary>
    /// Takes only the timestamp. Which delay is cancelled is left to the Fixture's current state,
    /// and CancelGameDelayCommandValidation is expected to check a delay exists first.
    /// </summary>
    protected override void Execute(CancelGameDelayCommand command, Fixture fixture)
    {
        fixture.CancelGameDelay(command.TimeStampUtc);
    }
}
