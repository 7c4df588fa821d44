using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles prepare for kick off commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class PrepareForKickOffCommandHandler : FootballCommandHandlerBase<PrepareForKickOffCommand>
{
    /// <summary>
    /// Initializes a new instance of the PrepareForKickOffCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    /// <param name="commandValidation">The command validation.</param>
    public PrepareForKickOffCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<PrepareForKickOffCommand> commandValidation) 
        : base(repository, commandValidation)
    {
    }

    /// <summary>
    /// IsPrepared lets one command both set and clear the prepared-for-kick-off state.
    /// </summary>
    protected override void Execute(PrepareForKickOffCommand command, Fixture fixture)
    {
        fixture.PrepareForKickOff(command.IsPrepared, command.TimeStampUtc);
    }
}
