/*
 * Process-wide static settings for league, ruleset, feature toggle and startup config; any code
 * can replace them, so the last assignment wins.
 */
namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

    public static class AppConfig
    {
        public static VolleyballLeague League { get; set; }
        public static Ruleset Ruleset { get; set; }
        public static FeatureToggle FeatureToggle { get; set; }
        public static AppStartupConfig AppStartupConfig { get; set; }
    }
}
