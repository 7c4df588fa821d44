/*
 * Inserts a new shot at a position given relative to existing actions, applying the same OffTarget
 * rule to the saved flag as the edit handler. DoExecute hands the int from Fixture.InsertShot back
 * to the base class.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.Shots
{
    public class InsertShotCommandHandler : InsertGameActionCommandHandlerBase<InsertShotCommand>
    {
        public InsertShotCommandHandler(
            IAggregateRepository<Fixture, string> repository,
            ICommandValidation<InsertShotCommand> validation)
            : base(repository, validation)
        {
        }

        /// <summary>
        /// The int returned comes straight from the fixture, and this handler does not read or
        /// change it.
        /// </summary>
        protected override int DoExecute(InsertShotCommand command, Fixture fixture)
        {
            var gameAction = command.GameAction;

            // Same rule as the edit: an OffTarget shot always goes in with the saved flag set to false.
            bool? missShotWasSaved = gameAction.Outcome == ShotOutcome.OffTarget ? false : (bool?)gameAction.WasSaved;
            // The relative position is translated first. The remaining arguments follow the same
            // order as EditShot, with the timestamp second.
            return fixture.InsertShot(
                CommandTranslator.Translate(command.GameActionRelativePosition),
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
