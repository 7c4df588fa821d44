/*
 * Registers CurrentPhaseIsInProgressValidation as the only check for GameActionTakenCommand, so
 * every validated command goes through that phase check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    internal class GameActionTakenCommandValidation : FootballCommandValidation<GameActionTakenCommand>
    {
        public GameActionTakenCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
