/*
 * Sets the default field-goal configuration to show the scoring-play compilation and to take its
 * timeout-replay label from Labels.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.Configurations
{
    public class FieldGoalConfigurations : FixtureFieldGoalConfiguration
    {
        public override FieldGoalConfiguration DefaultFieldGoalConfiguration { get; } = new()
        {
            DisplayScoringPlayCompilation = true,
            LabelTimeoutReplay = Labels.TimeoutReplay
        };
    }
}
