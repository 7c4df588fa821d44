/*
 * Validation for changing ball possession. It registers one rule,
 * CurrentPhaseIsInProgressValidation, the same single check used for a ball location change.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.BallHandling;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.BallHandling
{
    internal class ChangeBallPossessionCommandValidation : FootballCommandValidation<ChangeBallPossessionCommand>
    {
        public ChangeBallPossessionCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
