using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles interrupt game commands submitted from the UI.
/// </summary>
internal class InterruptGameCommandHandler : FootballCommandHandlerBase<InterruptGameCommand>
{
    /// <summary>
    /// Initializes a new instance of the InterruptGameCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public InterruptGameCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new InterruptGameCommandValidation())
    {
    }

    /// <summary>
    /// Unlike InterruptGame's neighbours, this takes no timestamp. The interruption is fixed by
    /// game time, reason and delay only.
    /// </summary>
    protected override void Execute(InterruptGameCommand command, Fixture fixture)
    {
        fixture.InterruptGame(command.Reason, command.Delay, command.GameTime);
    }
}
