using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles setup next phase submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class SetupNextPhaseCommandHandler : FootballCommandHandlerBase<SetupNextPhaseCommand>
{
    /// <summary>
    /// Initializes a new instance of the SetupNextPhaseCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public SetupNextPhaseCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new SetupNextPhaseCommandValidation())
    {
    }

    /// <summary>
    /// Moves the Fixture on to set up the next phase, with no phase passed in. What comes next is
    /// decided by the Fixture's current state.
    /// </summary>
    protected override void Execute(SetupNextPhaseCommand command, Fixture fixture)
    {
        fixture.SetupNextPhase(command.TimeStampUtc);
    }
}
