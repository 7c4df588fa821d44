/*
 * Rejects every change-players-for-shootout command that reaches this validation, with the
 * not-supported error.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions.PenaltyShootouts;
    using QuadeTra.LiveStats.Football.Domain.Extensions;
    using Properties;
    
    public class FootballChangePlayersForPenaltyShootoutCommandValidation : FootballCommandValidation<ChangePlayersForPenaltyShootoutCommand>
    {
        public FootballChangePlayersForPenaltyShootoutCommandValidation()
        {
            AddValidation(DoNotAllowToRegisterPenaltyShootoutPlayersChange);
        }
        /// <summary>
        /// Ignores both parameters and throws every time, because the rejection does not depend on
        /// the command's players or the fixture state.
        /// </summary>
        private void DoNotAllowToRegisterPenaltyShootoutPlayersChange(ChangePlayersForPenaltyShootoutCommand command, Fixture fixture)
        {
            throw ErrorCodes.PenaltyShootouts.PenaltyShootoutPlayersChangeNotSupported.Exception(
                Resources.FootballChangePlayersForPenaltyShootoutCommandValidation_DoNotAllowToRegisterPenaltyShootoutPlayersChange_Penalty_shootout_players_confirmation_not_supported_
            );
        }
    }
}
