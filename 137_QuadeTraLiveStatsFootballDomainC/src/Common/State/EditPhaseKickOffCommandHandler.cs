using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles edit phase kick off commands submitted from the UI.
/// </summary>
internal sealed class EditPhaseKickOffCommandHandler : EditGameActionCommandHandler<EditPhaseKickOffCommand>
{
    /// <summary>
    /// Initializes a new instance of the EditPhaseKickOffCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public EditPhaseKickOffCommandHandler(IAggregateRepository<Fixture, string> repository) 
        : base(repository, new EditPhaseKickOffCommandValidation())
    {
    }

    /// <summary>
    /// Changes only the kicking-off team of an existing phase kick-off, found by its game action
    /// id.
    /// </summary>
    protected override void DoExecute(EditPhaseKickOffCommand command, Fixture fixture)
    {
        fixture.EditPhaseKickOff(command.GameActionId, command.KickOffTeam, command.TimeStampUtc);
    }
}
