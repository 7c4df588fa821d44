/*
 * Validates editing a goal by running the full Altavan goal check, which adds second-assist rules
 * to the base goal rules.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    public class AltavanEditGoalCommandValidation : FootballCommandValidation<EditGoalCommand>
    {
        public AltavanEditGoalCommandValidation()
        {
            AddValidation(new AltavanGoalCommandValidation<EditGoalCommand>());
        }
    }
}
