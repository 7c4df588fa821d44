/*
 * Defines the default foul top action options, which are personal and offensive fouls in regular
 * quarters and overtime. The men's and women's configurations both return that same default.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Configurations
{
    public class FoulConfigurations : FixtureFoulConfiguration
    {
        /// <summary>
        /// This is built fresh on each read, and its options are added to the list the constructor
        /// provides, so that list must exist.
        /// </summary>
        public override FoulConfiguration DefaultFoulConfiguration => new FoulConfiguration
        {
            FoulTopActionOptions =
            {
                new FoulTopActionOption
                {
                    ActionSubType = ActionSubType.FoulPersonal,
                    PeriodType = PeriodType.RegularQuarter
                },
                new FoulTopActionOption
                {
                    ActionSubType = ActionSubType.FoulPersonal,
                    PeriodType = PeriodType.Overtime
                },
                new FoulTopActionOption
                {
                    ActionSubType = ActionSubType.FoulOffensive,
                    PeriodType = PeriodType.RegularQuarter
                },
                new FoulTopActionOption
                {
                    ActionSubType = ActionSubType.FoulOffensive,
                    PeriodType = PeriodType.Overtime
                }


            }
        };
        /// <summary>
        /// Each read goes through the default getter, so men's and women's callers get separate but
        /// identical objects. Giving one of them its own options means replacing this body.
        /// </summary>
        public override FoulConfiguration ManFoulConfiguration => DefaultFoulConfiguration;
        public override FoulConfiguration WomenFoulConfiguration => DefaultFoulConfiguration;
    }
}
