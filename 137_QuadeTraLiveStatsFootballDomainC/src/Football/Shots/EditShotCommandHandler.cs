/*
 * Edits a stored shot in place by game-action id, copying the fields of the command's game action
 * into Fixture.EditShot. The two location values go through CommandTranslator first, and the
 * validation is injected rather than fixed.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Shots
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
            var gameAction = command.GameAction;

            // WasSaved is passed as submitted, even for an OffTarget shot; the soccer edit handler
            // forces it to false in that case.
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
                gameAction.WasSaved,
                gameAction.IsTeamSave
                );
        }
    }
}
