/*
 * Edits a stored shot by game-action id, copying each field of the command's game action into
 * Fixture.EditShot. It differs from the football edit handler only in the saved flag, which is
 * forced to false when the outcome is OffTarget. Locations are translated through
 * CommandTranslator, and the validation is injected.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.Shots
{
    public class EditShotCommandHandler : EditGameActionCommandHandler<EditShotCommand>
    {
        public EditShotCommandHandler(
            IAggregateRepository<Fixture, string> repository,
            ICommandValidation<EditShotCommand> validation)
            : base(repository, validation)
        {

        }

        protected override void DoExecute(EditShotCommand command, Fixture fixture)
        {
            // Every value below is read from this one game action, except the id and timestamp,
            // which come from the command itself.
            var gameAction = command.GameAction;

            // For example, an OffTarget shot with WasSaved true is stored as false; other outcomes keep the
            // submitted value, including null.
            bool? missShotWasSaved = gameAction.Outcome == ShotOutcome.OffTarget ? false : (bool?) gameAction.WasSaved;
            // IsTeamSave is passed unchanged even for an OffTarget shot; only the WasSaved value
            // is rewritten.
            fixture.EditShot(
                command.GameActionId,
                command.TimeStampUtc,
                gameAction.GameTime,
                gameAction.TeamId,
                gameAction.PlayerId,
                gameAction.Outcome,
                gameAction.ShotOutcomeZone,
                CommandTranslator.Translate(gameAction.LocationWithinSection),
                CommandTranslator.Translate(gameAction.PitchLocation),
                missShotWasSaved,
                gameAction.IsTeamSave
                );
        }
    }
}
