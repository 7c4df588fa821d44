/*
 * Validation for changing the ball location. It registers one rule,
 * CurrentPhaseIsInProgressValidation, so the change is checked against the phase currently in
 * play.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.BallHandling;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.BallHandling
{
    internal class ChangeBallLocationCommandValidation : FootballCommandValidation<ChangeBallLocationCommand>
    {
        public ChangeBallLocationCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
