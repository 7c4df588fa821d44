using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles finalize game commands submitted from the UI.
/// </summary>
internal class FinalizeGameCommandHandler : FootballCommandHandlerBase<FinalizeGameCommand>
{
    /// <summary>
    /// Initializes a new instance of the FinalizeGameCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public FinalizeGameCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new FinalizeGameCommandValidation())
    {
    }

    /// <summary>
    /// Finalizing takes only the timestamp, unlike finishing, which also records a game time. It
    /// needs its own FinalizeGameCommandValidation.
    /// </summary>
    protected override void Execute(FinalizeGameCommand command, Fixture fixture)
    {
        fixture.FinalizeGame(command.TimeStampUtc);
    }
}
