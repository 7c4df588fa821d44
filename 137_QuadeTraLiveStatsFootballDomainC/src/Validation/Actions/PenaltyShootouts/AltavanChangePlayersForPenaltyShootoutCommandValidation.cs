/*
 * Validates a request to change the penalty shootout takers and goalkeepers. The base constructor
 * runs before this one, so the base count, goalkeeper, activity and uniqueness checks are
 * registered before the two added here. The two added checks require the current period to be the
 * penalty shootout and the players not yet confirmed. The two overrides give the base checks the
 * team one and team two arrays and goalkeepers taken from the command's change action.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions.PenaltyShootouts;
    using QuadeTra.LiveStats.Football.Domain.Extensions;
    using Properties;
    using Shared;
    using Domain.State;

    public class AltavanChangePlayersForPenaltyShootoutCommandValidation : PenaltyShootoutPlayersChangeValidationBase<ChangePlayersForPenaltyShootoutCommand>
    {
        public AltavanChangePlayersForPenaltyShootoutCommandValidation()
        {
            AddValidation(ValidatePlayersCanBeChanged);
            AddValidation(ValidateIfPlayersAlreadyNotConfirmed);
        }

        private static void ValidatePlayersCanBeChanged(ChangePlayersForPenaltyShootoutCommand command, Fixture fixture)
        {
            // Compares only the period id with the penalty shootout phase. Unlike the registration
            // validation, it does not also require the period to be in progress.
            if (fixture.CurrentPeriod.Id != Phase.PenaltyShootout)
            {
                throw ErrorCodes.PenaltyShootouts.CannotBeConfirmed.Exception(
                    Resources.ConfirmPenaltyShootoutPlayersCommandValidation_ValidatePlayerCanBeConfirmed_Penalty_shootout_players_cannot_be_confirmed_
                );
            }
        }
        
        private static void ValidateIfPlayersAlreadyNotConfirmed(ChangePlayersForPenaltyShootoutCommand command, Fixture fixture)
        {
            // Once the fixture marks the shootout players as confirmed, any further change is
            // rejected, so the lists stay fixed after confirmation.
            if (fixture.IsPenaltyShootoutPlayersConfirmed)
            {
                throw ErrorCodes.PenaltyShootouts.PlayersAlreadyConfirmed.Exception(
                    Resources.ConfirmPenaltyShootoutPlayersCommandValidation_ValidateIfPlayersAlreadyConfirmed_Penalty_shootout_players_already_confirmed_
                );
            }
        }

        protected override TeamsValue<int[]> GetTeamsTakersFromCommand(ChangePlayersForPenaltyShootoutCommand command)
        {
            var penaltyShootoutPlayersChangeAction = command.PenaltyShootoutPlayersChangeAction;
            // Values are paired as team one then team two, matching the per-team iteration and
            // goalkeeper lookup in the base checks.
            return TeamsValue.Of(penaltyShootoutPlayersChangeAction.TeamOneTakers, penaltyShootoutPlayersChangeAction.TeamTwoTakers);
        }

        protected override TeamsValue<int> GetTeamsGoalkeepersFromCommand(ChangePlayersForPenaltyShootoutCommand command)
        {
            var penaltyShootoutPlayersChangeAction = command.PenaltyShootoutPlayersChangeAction;
            return TeamsValue.Of(penaltyShootoutPlayersChangeAction.TeamOneGoalkeeper, penaltyShootoutPlayersChangeAction.TeamTwoGoalkeeper);
        }
    }
}
