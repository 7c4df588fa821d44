using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles kick off commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class KickOffGameCommandHandler : FootballCommandHandlerBase<KickOffGameCommand>
{
    /// <summary>
    /// Initializes a new instance of the KickOffGameCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public KickOffGameCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new KickOffGameCommandValidation())
    {
    }

    /// <summary>
    /// Starts play from the kick-off using only the timestamp. The kicking-off team must already be
    /// set on the Fixture.
    /// </summary>
    protected override void Execute(KickOffGameCommand command, Fixture fixture)
    {
        fixture.KickOffGame(command.TimeStampUtc);
    }
}
