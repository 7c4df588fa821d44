/*
 * Holds the feature switches a default reader returns from GetFeatureConfiguration. The plain
 * flags default to false, and the scoreboard settings default to a fresh all-off instance.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations
{
    public sealed class FeatureConfiguration
    {
        public bool AclInVenueFeedEnabled { get; set; }
        public bool InternalAutoUpdaterUrlEnabled { get; set; }
        public bool UseOrderNumberAsActionNumberForStatsEngine { get; set; }
        public bool AutomaticPortChangeEnabled { get; set; }
        public bool UseNewStatsEngineAddresses { get; set; }
        public bool HeartbeatEnabled { get; set; }
        public ScoreboardInterfaceConfiguration ScoreboardInterfaceConfiguration { get; set; } = new ScoreboardInterfaceConfiguration();
        /// <summary>
        /// Nullable, so null stays distinct from an explicit false; the shown readers leave both
        /// unset.
        /// </summary>
        public bool? EnableCompensationFouls { get; set; }
        public bool? IsEmptyPeriodInsertionEnabled { get; set; }
    }
}
