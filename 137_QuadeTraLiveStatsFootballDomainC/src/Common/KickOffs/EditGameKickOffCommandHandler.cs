/*
 * Edits an existing game kick-off action by passing the command's GameActionId, TeamId and UTC
 * timestamp to Fixture.EditGameKickOff, with EditGameKickOffCommandValidation given to the base
 * handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.KickOffs;

internal sealed class EditGameKickOffCommandHandler : EditGameActionCommandHandler<EditGameKickOffCommand>
{
    public EditGameKickOffCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new EditGameKickOffCommandValidation())
    {
    }

    /// <summary>
    /// No game time is passed, unlike the kick-off-after-scoring edit, so the call carries only the
    /// action id, team and timestamp.
    /// </summary>
    protected override void DoExecute(EditGameKickOffCommand command, Fixture fixture)
    {
        fixture.EditGameKickOff(
                      command.GameActionId,
                      command.TeamId,
                      command.TimeStampUtc
        );
    }
}
