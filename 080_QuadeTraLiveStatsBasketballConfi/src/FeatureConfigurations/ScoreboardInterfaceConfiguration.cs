/*
 * Settings for the scoreboard interface: on/off switches plus two whole-second timings, which the
 * shown FIBA readers set to 2 and 5.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations
{
    public class ScoreboardInterfaceConfiguration
    {
        public bool InterfaceEnabled { get; set; }
        public bool AutomaticClockEnabled { get; set; }
        public bool ScoreFeedEnabled { get; set; }
        public bool ScoreHubDiscoveryEnabled { get; set; }
        public bool ScoreMismatchNotificationsEnabled { get; set; }
        public int TimeToRaiseScoreMismatchSeconds { get; set; }
        public int TimeToRaiseScoreStatusChangeOnMismatchSeconds { get; set; }
    }
}
