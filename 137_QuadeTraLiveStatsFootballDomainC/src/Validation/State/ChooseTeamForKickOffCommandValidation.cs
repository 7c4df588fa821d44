/*
 * Choosing the kick-off team first requires a game that is not completed, then requires that the
 * fixture's state machine allows a move to the DoKickOff phase-start state.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class ChooseTeamForKickOffCommandValidation : FootballCommandValidation<ChooseTeamForKickOffCommand>
    {
        public ChooseTeamForKickOffCommandValidation()
        {
            AddValidation(new GameNotCompletedValidation());
            AddValidation(ValidateCanChooseTeamForKickOff);
        }
        /// <summary>
        /// Ignores the command's contents: the chosen team is not checked here, only whether the
        /// fixture may move to DoKickOff.
        /// </summary>
        private static void ValidateCanChooseTeamForKickOff(ChooseTeamForKickOffCommand command, Fixture fixture)
        {
            GameStateValidations.ValidateCanTransitTo(PhaseStartState.DoKickOff, fixture);
        }
    }
}
