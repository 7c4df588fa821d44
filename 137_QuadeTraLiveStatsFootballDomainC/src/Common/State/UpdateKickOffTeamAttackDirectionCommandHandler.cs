using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles UpdateKickOffTeamAttackDirectionCommand commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class UpdateKickOffTeamAttackDirectionCommandHandler : FootballCommandHandlerBase<UpdateKickOffTeamAttackDirectionCommand>
{
    /// <summary>
    /// Initializes a new instance of the UpdateKickOffTeamAttackDirectionCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public UpdateKickOffTeamAttackDirectionCommandHandler(IAggregateRepository<Fixture, string> repository) 
        : base(repository, new UpdateKickOffTeamAttackDirectionCommandValidation())
    {
    }

    /// <summary>
    /// Sets the kick-off team's attack direction to a given value, rather than flipping it as
    /// SwitchAttackDirection does.
    /// </summary>
    protected override void Execute(UpdateKickOffTeamAttackDirectionCommand command, Fixture fixture)
    {
        fixture.SetKickOffTeamAttackDirection(command.KickOffTeamAttackDirection, command.TimeStampUtc);
    }
}
