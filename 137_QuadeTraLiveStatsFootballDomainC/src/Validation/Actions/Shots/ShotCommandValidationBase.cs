/*
 * Shared checks for shot commands carrying a ShotAction: active player, zone against outcome, save
 * flag against outcome, and pitch location. They run in that order. Subclasses call this first and
 * then add their own rules.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    internal abstract class ShotCommandValidationBase<TCommand> : ActionCommandValidation<TCommand> where TCommand : Command, IActionCommand<ShotAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            var gameAction = command.GameAction;

            TeamValidations.PlayerIsActive(fixture, gameAction.TeamId, gameAction.PlayerId);
            ShotValidations.ValidateOutcomeZone(gameAction.ShotOutcomeZone, gameAction.Outcome);
            ShotValidations.ValidateShotSave(gameAction.WasSaved, gameAction.Outcome);
            // ValidatePitchLocation is inherited from ActionCommandValidation.
            ValidatePitchLocation(gameAction.PitchLocation);
        }
    }
}
