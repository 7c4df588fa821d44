using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles delay game commands submitted from the UI.
/// </summary>
internal class DelayGameCommandHandler : FootballCommandHandlerBase<DelayGameCommand>
{
    /// <summary>
    /// Initializes a new instance of the DelayGameCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public DelayGameCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new DelayGameCommandValidation())
    {
    }

    /// <summary>
    /// Takes neither a timestamp nor a game time, unlike most handlers here. Only the reason and
    /// the delay length are recorded.
    /// </summary>
    protected override void Execute(DelayGameCommand command, Fixture fixture)
    {
        fixture.DelayGame(command.Reason, command.Delay);
    }
}
