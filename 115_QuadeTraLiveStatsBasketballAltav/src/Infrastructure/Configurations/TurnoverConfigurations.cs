/*
 * Sets up the default turnover top action options, each offered in regular quarters and overtime.
 * The men's and women's turnover configurations return the same content, in the same way as the
 * foul configuration.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Configurations
{
    public class TurnoverConfigurations : FixtureTurnoverConfiguration
    {
        /// <summary>
        /// Each access creates a new TurnoverConfiguration with four new option objects, so no
        /// instance is shared between callers.
        /// </summary>
        public override TurnoverConfiguration DefaultTurnoverConfiguration => new TurnoverConfiguration
        {
            TurnoverTopActionOptions =
            {
                new TurnoverTopActionOption
                {
                    // TechnicalFoul and TurnoverUnknown are each offered only in regular quarters
                    // and overtime, and no option is listed for pre-game or post-game periods.
                    ActionSubType = ActionSubType.TechnicalFoul,
                    PeriodType = PeriodType.RegularQuarter
                },
                new TurnoverTopActionOption
                {
                    ActionSubType = ActionSubType.TechnicalFoul,
                    PeriodType = PeriodType.Overtime
                },
                new TurnoverTopActionOption
                {
                    ActionSubType = ActionSubType.TurnoverUnknown,
                    PeriodType = PeriodType.RegularQuarter
                },
                new TurnoverTopActionOption
                {
                    ActionSubType = ActionSubType.TurnoverUnknown,
                    PeriodType = PeriodType.Overtime
                }
            }
        };
        /// <summary>
        /// Delegates to the default getter, so a change to the default list changes both the men's
        /// and women's configurations at once.
        /// </summary>
        public override TurnoverConfiguration ManTurnoverConfiguration => DefaultTurnoverConfiguration;
        public override TurnoverConfiguration WomenTurnoverConfiguration => DefaultTurnoverConfiguration;
    }
}
