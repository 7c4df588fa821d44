/*
 * Inserted shots under the Altavan rules get the shared shot field checks and the team-save rules.
 * They then get the period-break and action-time checks for inserting a ShotAction.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    public class AltavanInsertShotCommandValidation : FootballCommandValidation<InsertShotCommand>
    {
        public AltavanInsertShotCommandValidation()
        {
            AddValidation(new AltavanShotCommandValidation<InsertShotCommand>());
            AddValidation(new InsertIntoPeriodBreakValidation<ShotAction>());
            AddValidation(new InsertActionTimeValidation<ShotAction>());
        }
    }
}
