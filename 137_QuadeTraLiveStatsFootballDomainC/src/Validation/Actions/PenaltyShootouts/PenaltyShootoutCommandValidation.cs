/*
 * Validates the kick action a command carries: player and team, outcome location, save flag and
 * description. Validate reads command.GameAction and runs the checks in sequence, and the first
 * helper that throws stops the rest.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using DataContracts.Commands;
    using Commands.Actions;
    using Commands.Actions.PenaltyShootouts;
    using Penalties;
    using QuadeTra.LiveStats.Football.Domain.Extensions;
    using ErrorCodes = QuadeTra.LiveStats.Football.Domain.Extensions.ErrorCodes;

    internal class PenaltyShootoutCommandValidation<TCommand> : ActionCommandValidation<TCommand> where TCommand : Command, IActionCommand<PenaltyShootoutKickAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            var action = command.GameAction;
            // A kick may have no player. When one is given, its team must be specified and the
            // player must be active for that team.
            if (action.PlayerId != null)
            {
                TeamValidations.TeamMustBeSpecified(action.TeamId, Properties.Resources.Fixture_Team_must_be_specified);
                ValidatePenaltyShootoutPlayer(fixture, action.TeamId, action.PlayerId);
            }

            // The outcome location is checked only when a section is supplied.
            if (action.Section != null)
            {
                PenaltyValidations.ValidateOutcomeLocation(action.Outcome, action.Section);
            }

            // A missing save flag counts as not saved, so null becomes false before the outcome is
            // checked against it.
            var wasSaved = action.WasSaved ?? false;
            PenaltyValidations.ValidateSave(action.Outcome, wasSaved);
            
            // Every outcome other than Goal must have a non-empty description. The length limit
            // below applies to all outcomes, Goal included.
            switch(action.Outcome)
            {
                case Events.Penalties.PenaltyOutcome.Goal:
                    break;
                default:
                    DescriptionValidations.ValidateIsNotEmpty(action.Description);
                    break;
            }
            
            DescriptionValidations.ValidateLength(action.Description);
        }

        static void ValidatePenaltyShootoutPlayer(Fixture fixture, Events.TeamId teamId, int? penaltyShootoutPlayerId)
        {
            // The null check comes before GetValueOrDefault, so the default 0 is never passed on
            // as a player id.
            if (penaltyShootoutPlayerId == null) throw ErrorCodes.Game.PenaltyShootoutPlayerMustBeSpecified.Exception(Properties.Resources.Fixture_EditBooking_Team_member_must_be_specified);
            TeamValidations.PlayerIsActive(fixture, teamId, penaltyShootoutPlayerId.GetValueOrDefault());
        }
    }
}
