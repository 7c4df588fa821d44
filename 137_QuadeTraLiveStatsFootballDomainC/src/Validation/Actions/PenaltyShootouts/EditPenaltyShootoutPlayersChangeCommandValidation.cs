/*
 * Supplies the shared players-change checks with the taker arrays and goalkeepers of an edit
 * command's change action, team one first. Unlike the change-players validation, it adds no phase
 * or confirmation check. Only the base rules apply: per-team count, goalkeeper among takers,
 * active players and unique takers.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions.PenaltyShootouts;
    using Shared;

    public class EditPenaltyShootoutPlayersChangeCommandValidation : PenaltyShootoutPlayersChangeValidationBase<EditPenaltyShootoutPlayersChangeCommand>
    {
        protected override TeamsValue<int[]> GetTeamsTakersFromCommand(EditPenaltyShootoutPlayersChangeCommand command)
        {
            var penaltyShootoutPlayersChangeAction = command.PenaltyShootoutPlayersChangeAction;
            return TeamsValue.Of(penaltyShootoutPlayersChangeAction.TeamOneTakers, penaltyShootoutPlayersChangeAction.TeamTwoTakers);
        }

        protected override TeamsValue<int> GetTeamsGoalkeepersFromCommand(EditPenaltyShootoutPlayersChangeCommand command)
        {
            var penaltyShootoutPlayersChangeAction = command.PenaltyShootoutPlayersChangeAction;
            return TeamsValue.Of(penaltyShootoutPlayersChangeAction.TeamOneGoalkeeper, penaltyShootoutPlayersChangeAction.TeamTwoGoalkeeper);
        }
    }
}
