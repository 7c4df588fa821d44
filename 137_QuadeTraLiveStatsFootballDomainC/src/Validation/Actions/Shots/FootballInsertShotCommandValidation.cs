/*
 * Inserted shots get the shared shot checks and the team-save rejection. They then get the
 * period-break and action-time checks for inserting a ShotAction.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    public class FootballInsertShotCommandValidation : FootballCommandValidation<InsertShotCommand>
    {
        public FootballInsertShotCommandValidation()
        {
            AddValidation(new FootballShotCommandValidation<InsertShotCommand>());
            AddValidation(new InsertIntoPeriodBreakValidation<ShotAction>());
            AddValidation(new InsertActionTimeValidation<ShotAction>());
        }
    }
}
