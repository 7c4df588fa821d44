/*
 * Validates declaring players on the pitch along two paths, chosen by IsGameInProgress. Before the
 * game, the state machine must allow a move to WaitForPlayersOnPitch. Once the game is under way,
 * the current period must exist, still be Pending and not be a penalty shootout.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    public class DeclarePlayersOnPitchCommandValidation : FootballCommandValidation<DeclarePlayersOnPitchCommand>
    {
        public DeclarePlayersOnPitchCommandValidation()
        { 
            AddValidation(ValidateCanDeclarePlayerOnPitch);
        }

        private static void ValidateCanDeclarePlayerOnPitch(DeclarePlayersOnPitchCommand command, Fixture fixture)
        {
            // A game in progress never reaches the pre-game transition check; the return keeps the
            // two paths exclusive.
            if (fixture.IsGameInProgress)
            {
                ValidateCanDeclarePlayerOnPitchAfterGameStart(fixture);
                return;
            }
            
            ValidateCanDeclarePlayerOnPitchBeforeGameStart(fixture);
        }
        
        private static void ValidateCanDeclarePlayerOnPitchBeforeGameStart(Fixture fixture)
        {
            GameStateValidations.ValidateCanTransitTo(PhaseStartState.WaitForPlayersOnPitch, fixture);
        }

        private static void ValidateCanDeclarePlayerOnPitchAfterGameStart(Fixture fixture)
        {
            Domain.State.Period period = fixture.CurrentPeriod;
            
            // The checks run in the order null, Pending, shootout: a pending non-shootout period
            // passes, an in-progress period throws DeclarePlayersOnPitchNotYetAllowed, and a
            // pending shootout throws ForPitchNotYetAllowed.
            if (period == null)
            {
                throw ErrorCodes.Game.FixtureInvalidState.Exception(Resources.PhaseIsNotInProgress);
            }
            
            if (period.State != PhaseState.Pending)
            {
                throw ErrorCodes.Game.DeclarePlayersOnPitchNotYetAllowed.Exception(Resources.Phase_is_not_pending);
            }

            if (period.Id.Type == PhaseType.Shootout)
            {
                throw ErrorCodes.Game.ForPitchNotYetAllowed.Exception(Resources.Cannot_declare_players_on_pitch_before_penalty_shootout);
            }
        }
    }
}
