/*
 * Validates recovering a player from injury: the game must not be over, a team must be given, and
 * the player on that team must be active.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries
{
    /// <summary>
    /// Validator for <see cref="RecoverPlayerFromInjuryCommand"/>.
    /// </summary>
    internal class RecoverPlayerFromInjuryCommandValidation : FootballCommandValidation<RecoverPlayerFromInjuryCommand>
    {
        public RecoverPlayerFromInjuryCommandValidation()
        {
            AddValidation(new GameIsNotOverValidation());
            // Registered before the player check, which picks the player by both PlayerId and
            // TeamId.
            AddValidation(ValidateTeamIsSpecified);
            AddValidation(PlayerValidation.ForSinglePlayer<RecoverPlayerFromInjuryCommand>(c => c.PlayerId, c => c.TeamId).WithPlayerIsActive());
        }

        private static void ValidateTeamIsSpecified(RecoverPlayerFromInjuryCommand command, Fixture fixture)
        {
            // No custom message is passed here, unlike the goal team checks.
            TeamValidations.TeamMustBeSpecified(command.TeamId);
        }
    }
}
