/*
 * Edits an existing penalty shootout players-change action. It sends the new takers and
 * goalkeepers of both teams, found by the action's id, through the edit-handler base to the
 * fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

public class EditPenaltyShootoutPlayersChangeCommandHandler : EditGameActionCommandHandler<EditPenaltyShootoutPlayersChangeCommand>
{
    public EditPenaltyShootoutPlayersChangeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new EditPenaltyShootoutPlayersChangeCommandValidation())
    {
    }

    protected override void DoExecute(EditPenaltyShootoutPlayersChangeCommand command, Fixture fixture)
    {
        // The arguments are the action id, team one's takers and goalkeeper, team two's takers and
        // goalkeeper, then the timestamp. This is the same order the change handler uses, with the
        // id added in front.
        fixture.EditPenaltyShootoutPlayersChange(
            command.GameActionId,
            command.PenaltyShootoutPlayersChangeAction.TeamOneTakers,
            command.PenaltyShootoutPlayersChangeAction.TeamOneGoalkeeper,
            command.PenaltyShootoutPlayersChangeAction.TeamTwoTakers,
            command.PenaltyShootoutPlayersChangeAction.TeamTwoGoalkeeper,
            command.TimeStampUtc);
    }
}
