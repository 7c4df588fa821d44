/*
 * Edits a kick-off-after-scoring action. The scoring action id, team and game time are read from
 * the command's GameAction payload, while the action id and UTC timestamp come from the command
 * itself; all go to Fixture.EditKickOffAfterScoring.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.KickOffs;

internal sealed class EditKickOffAfterScoringCommandHandler : EditGameActionCommandHandler<EditKickOffAfterScoringCommand>
{
    public EditKickOffAfterScoringCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new EditKickOffAfterScoringCommandValidation())
    {
    }

    protected override void DoExecute(EditKickOffAfterScoringCommand command, Fixture fixture)
    {
        // ScoringActionId is nullable, and .Value throws InvalidOperationException when it is
        // empty, so the payload must carry a scoring action id by the time this runs.
        fixture.EditKickOffAfterScoring(
                      command.GameActionId,
                      command.GameAction.ScoringActionId.Value,
                      command.GameAction.TeamId,
                      command.GameAction.GameTime,
                      command.TimeStampUtc
        );
    }
}
