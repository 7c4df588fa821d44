using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles confirm current phase commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class ConfirmCurrentPhaseCommandHandler : FootballCommandHandlerBase<ConfirmCurrentPhaseCommand>
{
    /// <summary>
    /// Initializes a new instance of the ConfirmCurrentPhaseCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public ConfirmCurrentPhaseCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new ConfirmCurrentPhaseCommandValidation())
    {
    }

    /// <summary>
    /// The phase game time passed with the confirmation lets the Fixture record when the current
    /// phase ran, not just that it was confirmed.
    /// </summary>
    protected override void Execute(ConfirmCurrentPhaseCommand command, Fixture fixture)
    {
        fixture.ConfirmCurrentPhase(command.TimeStampUtc, command.PhaseGameTime);
    }
}
