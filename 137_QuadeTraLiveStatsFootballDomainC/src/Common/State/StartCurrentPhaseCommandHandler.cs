using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles start current phase commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class StartCurrentPhaseCommandHandler : FootballCommandHandlerBase<StartCurrentPhaseCommand>
{
    /// <summary>
    /// Initializes a new instance of the StartCurrentPhaseCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    /// <param name="commandValidation">The command validation.</param>
    public StartCurrentPhaseCommandHandler(
        IAggregateRepository<Fixture, string> repository, 
        ICommandValidation<StartCurrentPhaseCommand> commandValidation) : base(repository, commandValidation)
    {
    }

    /// <summary>
    /// The validation is injected, so which states allow a phase to start is decided outside this
    /// class.
    /// </summary>
    protected override void Execute(StartCurrentPhaseCommand command, Fixture fixture)
    {
        fixture.StartCurrentPhase(command.TimeStampUtc);
    }
}
