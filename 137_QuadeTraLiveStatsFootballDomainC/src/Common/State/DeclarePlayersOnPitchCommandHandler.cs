using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles declare players on pitch commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class DeclarePlayersOnPitchCommandHandler : FootballCommandHandlerBase<DeclarePlayersOnPitchCommand>
{
    /// <summary>
    /// Initializes a new instance of the DeclarePlayersOnPitchCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    /// <param name="commandValidation">The command validation.</param>
    public DeclarePlayersOnPitchCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<DeclarePlayersOnPitchCommand> commandValidation) 
        : base(repository, commandValidation)
    {
    }

    /// <summary>
    /// Takes no player list. The players on the pitch are whatever the Fixture already holds, and
    /// the validation the caller injects checks that before this runs.
    /// </summary>
    protected override void Execute(DeclarePlayersOnPitchCommand command, Fixture fixture)
    {
        fixture.DeclarePlayersOnPitch(command.TimeStampUtc);
    }
}
