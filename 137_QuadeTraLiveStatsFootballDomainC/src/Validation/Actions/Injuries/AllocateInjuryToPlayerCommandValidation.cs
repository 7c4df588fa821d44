/*
 * Validates re-allocating an existing injury to a player: the game must not be over, and a newly
 * named player must be active and not already injured.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries
{
    /// <summary>
    /// Validator for <see cref="AllocateInjuryToPlayerCommand"/>.
    /// </summary>
    internal class AllocateInjuryToPlayerCommandValidation : FootballCommandValidation<AllocateInjuryToPlayerCommand>
    {
        /// <summary>
        /// Built once in the constructor and reused for every command this instance validates.
        /// </summary>
        private readonly PlayerValidation<AllocateInjuryToPlayerCommand> playerValidation;

        public AllocateInjuryToPlayerCommandValidation()
        {
            this.playerValidation = PlayerValidation.ForSinglePlayer<AllocateInjuryToPlayerCommand>(c => c.PlayerId).WithPlayerIsActive().WithPlayerIsNotInjured();

            AddValidation(new GameIsNotOverValidation());
            AddValidation(ValidatePlayerIfNotSame);
        }

        private void ValidatePlayerIfNotSame(AllocateInjuryToPlayerCommand command, Fixture fixture)
        {
            var injury = fixture.ActionLog.GetGameAction<Injury>(command.GameActionId);
            // Re-sending the player already on the injury skips the active and not-injured checks
            // for that player.
            if (injury.PlayerId == command.PlayerId)
            {
                return;
            }

            // Example: the injury is stored for player 7; a command naming 7 returns early, while
            // a command naming 9 runs both player checks on player 9.
            this.playerValidation.Validate(command, fixture);
        }
    }
}
