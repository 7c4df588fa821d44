/*
 * Edits every stored detail of an existing penalty shootout kick from the full action carried by
 * the command. The edit-handler base calls DoExecute, and that method normalises the saved flag
 * before passing all the fields to the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts ;

public class EditPenaltyShootoutCommandHandler : EditGameActionCommandHandler<EditPenaltyShootoutCommand>
{
    public EditPenaltyShootoutCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new EditPenaltyShootoutCommandValidation())
    {
    }

    protected override void DoExecute(EditPenaltyShootoutCommand command, Fixture fixture)
    {
        // For example, an action with Outcome Goal and WasSaved true is stored with wasSaved
        // false. A Missed action would keep its own flag.
        var gameAction = command.GameAction;
        // A scored kick is always stored with wasSaved false, whatever the command says; other
        // outcomes keep the command's value.
        var wasSaved = gameAction.Outcome == PenaltyOutcome.Goal
            ? false
            : gameAction.WasSaved;

        // When the edited action has no VAR part, the null-conditional accesses pass null for both
        // the VAR outcome and the VAR reason. The position within the section is translated to the
        // domain type, while the section itself goes as is.
        fixture.EditPenaltyShootout(
            command.GameActionId,
            command.TimeStampUtc,
            gameAction.TeamId, 
            gameAction.PlayerId,
            gameAction.Outcome, 
            gameAction.Section,
            CommandTranslator.Translate(gameAction.LocationWithinSection), 
            wasSaved,
            gameAction.RetakesCount,
            gameAction.Description,
            gameAction.Var?.Outcome,
            gameAction.Var?.Reason);
    }
}
