using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validation for <see cref="EditGoalCommand"/>.
    /// It invokes <see cref="FootballGoalCommandValidation{TCommand}"/>
    /// to ensure a valid <see cref="EditGoalCommand"/> command for Football.
    /// </summary>
    public class FootballEditGoalCommandValidation : FootballCommandValidation<EditGoalCommand>
    {
        /// <summary>
        /// All goal rules sit in the shared goal validation, so edit and insert apply the same
        /// rules.
        /// </summary>
        public FootballEditGoalCommandValidation()
        {
            AddValidation(new FootballGoalCommandValidation<EditGoalCommand>());
        }
    }
}
