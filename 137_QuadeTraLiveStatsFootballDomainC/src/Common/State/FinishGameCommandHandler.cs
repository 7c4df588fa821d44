using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles finish game commands submitted from the UI.
/// </summary>
internal class FinishGameCommandHandler : FootballCommandHandlerBase<FinishGameCommand>
{
    /// <summary>
    /// Initializes a new instance of the FinishGameCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public FinishGameCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new FinishGameCommandValidation())
    {
    }

    /// <summary>
    /// Records the game time at the final whistle together with the timestamp.
    /// </summary>
    protected override void Execute(FinishGameCommand command, Fixture fixture)
    {
        fixture.FinishGame(command.TimeStampUtc, command.GameTime); 
    }
}
