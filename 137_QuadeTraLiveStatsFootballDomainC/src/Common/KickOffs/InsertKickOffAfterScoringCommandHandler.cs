/*
 * Inserts a kick-off-after-scoring action at a chosen place and returns the int that
 * Fixture.InsertKickOffAfterScoring gives back.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.KickOffs;

internal sealed class InsertKickOffAfterScoringCommandHandler : InsertGameActionCommandHandlerBase<InsertKickOffAfterScoringCommand>
{
    public InsertKickOffAfterScoringCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new InsertKickOffAfterScoringCommandValidation())
    {
    }

    protected override int DoExecute(InsertKickOffAfterScoringCommand command, Fixture fixture)
    {
        // The relative position is translated inline and passed last, whereas the injury insert
        // handlers pass it first. As in the edit handler, ScoringActionId.Value throws
        // InvalidOperationException when the payload has no scoring action id.
        return fixture.InsertKickOffAfterScoring(
					  command.GameAction.ScoringActionId.Value, 
                      command.GameAction.TeamId,
                      command.GameAction.GameTime, 
					  command.TimeStampUtc,
                      CommandTranslator.Translate(command.GameActionRelativePosition));
    }
}
