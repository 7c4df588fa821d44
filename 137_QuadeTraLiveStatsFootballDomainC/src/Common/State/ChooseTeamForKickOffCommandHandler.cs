using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles choose team for kick off commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class ChooseTeamForKickOffCommandHandler : FootballCommandHandlerBase<ChooseTeamForKickOffCommand>
{
    /// <summary>
    /// Initializes a new instance of the ChooseTeamForKickOffCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public ChooseTeamForKickOffCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new ChooseTeamForKickOffCommandValidation())
    {
    }

    /// <summary>
    /// Sets which team kicks off. It is not recorded against a game time, only the timestamp.
    /// </summary>
    protected override void Execute(ChooseTeamForKickOffCommand command, Fixture fixture)
    {
        fixture.ChooseTeamForKickOff(command.TimeStampUtc, command.KickOffTeam);
    }
}
