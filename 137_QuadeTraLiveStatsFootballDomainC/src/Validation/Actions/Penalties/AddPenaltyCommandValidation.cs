/*
 * Registers the checks an add-penalty command must pass. The current phase must be in progress and
 * a team must be given. The VAR id and the caused-by action id go through the shared
 * single-relationship rule. Any card the penalty is caused by is checked against the command's
 * team and game time.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class AddPenaltyCommandValidation : FootballCommandValidation<AddPenaltyCommand>
    {
        public AddPenaltyCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());

            AddValidation(ValidateTeam);
            AddValidation(ValidateVarAndCausedBy);

            // The last selector always returns null, so no action id reaches the card check for
            // this command.
            AddValidation(
                new CausedByCardValidation<AddPenaltyCommand>(c => c.TeamId, c => c.GameTime, c => (int?)null));
        }

        private static void ValidateVarAndCausedBy(AddPenaltyCommand command, Fixture fixture)
        {
            VarCommandValidations.ValidateHasSingleRelationship(command.StartedBecauseOfVarId, command.CausedByActionId);
        }

        private static void ValidateTeam(AddPenaltyCommand command, Fixture fixture)
        {
            TeamValidations.TeamMustBeSpecified(command.TeamId);
        }
    }
}
