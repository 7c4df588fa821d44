/*
 * Overrides the fixture foul settings with one default configuration and two gender variants. The
 * variants differ only in whether player foul-outs are shown. The default shows group team fouls,
 * player foul balance and minutes played. It takes its per-action settings and foul counters from
 * the two GetDefault helpers, which run once when each instance is built.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.Configurations
{
    using static QuadeTra.LiveStats.Basketball.DataContracts.ActionTypeDto;

    public class FoulConfigurations : FixtureFoulConfiguration
    {
        public override FoulConfiguration DefaultFoulConfiguration { get; } = new()
        {
            DoesDisplayGroupTeamFouls = true,
            DisplayPlayerFoulBalance = true,
            DisplayPlayerMinutesPlayed = true,
            FoulConfigurationDict = GetDefaultFoulConfigurationDict(),
            FoulCounterConfigurations = GetDefaultFoulCounterConfiguration(),
            GroupActionConfiguration = new()
            {
                Actions = new[] { Foul },
                Subtypes = new[]
                {
                    ActionSubtypeDto.TechnicalFoulBench,
                    ActionSubtypeDto.TechnicalFoulCoach
                }
            },
            LabelTeamFouls = Labels.TeamFouls,
            LabelStaffFouls = Labels.StaffFouls
        };

        public override FoulConfiguration ManFoulConfiguration { get; } = new()
        {
            DoesDisplayPlayerFoulOut = true
        };

        /// <summary>
        /// Women's fixtures hide player foul-outs, which is the opposite of the men's setting
        /// above.
        /// </summary>
        public override FoulConfiguration WomenFoulConfiguration { get; } = new()
        {
            DoesDisplayPlayerFoulOut = false
        };
    }
}
