/*
 * Supplies the default field-goal setup for a match by overriding the default property of the
 * fixture base class. The configuration it returns pairs each action subtype with the period types
 * in which that subtype is offered as a top action option. Only the default is overridden here.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Configurations
{
    public class FieldGoalConfigurations : FixtureFieldGoalConfiguration
    {
        /// <summary>
        /// This is expression-bodied, so every read builds a new configuration with its own eight
        /// options, and a caller that modifies the result does not affect later reads.
        /// </summary>
        public override FieldGoalConfiguration DefaultFieldGoalConfiguration => new FieldGoalConfiguration
        {
            FieldGoalTopActionOptions =
            {
                new FieldGoalTopActionOption
                {
                    // Shoot-around is offered only before and after the game. Zone,
                    // free-throw-zone and free-throw entries are each listed for regular quarters
                    // and overtime.
                    ActionSubType = ActionSubType.FieldGoalShootAround,
                    PeriodType = PeriodType.PreGame
                },
                new FieldGoalTopActionOption
                {
                    ActionSubType = ActionSubType.FieldGoalShootAround,
                    PeriodType = PeriodType.PostGame
                },
                new FieldGoalTopActionOption
                {
                    ActionSubType = ActionSubType.FieldGoalZone,
                    PeriodType = PeriodType.RegularQuarter
                },
                new FieldGoalTopActionOption
                {
                    ActionSubType = ActionSubType.FieldGoalZone,
                    PeriodType = PeriodType.Overtime
                },
                new FieldGoalTopActionOption
                {
                    ActionSubType = ActionSubType.FieldGoalFreeThrowZone,
                    PeriodType = PeriodType.RegularQuarter
                },
                new FieldGoalTopActionOption
                {
                    ActionSubType = ActionSubType.FieldGoalFreeThrowZone,
                    PeriodType = PeriodType.Overtime
                },
                 new FieldGoalTopActionOption
                {
                    ActionSubType = ActionSubType.FreeThrow,
                    PeriodType = PeriodType.RegularQuarter
                },
                  new FieldGoalTopActionOption
                {
                    ActionSubType = ActionSubType.FreeThrow,
                    PeriodType = PeriodType.Overtime
                }


            }
        };
    }
}
