/*
 * Base for shootout registration commands that adds two checks: the current period must be in
 * progress, and it must be the penalty shootout.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands;
    using State;
    
    internal class PenaltyShootoutRegistrationValidation<TCommand> : FootballCommandValidation<TCommand> where TCommand : FootballCommandBase
    {
        public PenaltyShootoutRegistrationValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(new CurrentPhaseIsPenaltyShootoutValidation());
        }
    }
}
