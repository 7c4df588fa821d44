/*
 * Validates inserting an injury after the fact, checking only the time given for the inserted
 * injury action.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries
{
    /// <summary>
    /// Validator for <see cref="InsertInjuryCommand"/>.
    /// </summary>
    internal class InsertInjuryCommandValidation : FootballCommandValidation<InsertInjuryCommand>
    {
        public InsertInjuryCommandValidation()
        {
            // Unlike the goal insert, this does not check whether the action falls into a period
            // break.
            AddValidation(new InsertActionTimeValidation<InjuryAction>());
        }
    }
}
