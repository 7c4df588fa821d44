using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles end setup of current phase submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class EndCurrentPhaseCommandHandler : FootballCommandHandlerBase<EndCurrentPhaseCommand>
{
    /// <summary>
    /// Initializes a new instance of the EndCurrentPhaseCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param> 
    public EndCurrentPhaseCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new EndCurrentPhaseCommandValidation())
    {
    }

    /// <summary>
    /// Passes the phase game time so the Fixture knows how long the ending phase ran.
    /// </summary>
    protected override void Execute(EndCurrentPhaseCommand command, Fixture fixture)
    {
        fixture.EndCurrentPhase(command.TimeStampUtc, command.PhaseGameTime);
    }
}
