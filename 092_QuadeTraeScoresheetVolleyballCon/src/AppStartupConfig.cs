/*
 * Startup identity, branding image sources, country list and support contacts; on desktop it is
 * bound from a per-league JSON file, and on web it is filled in code.
 */
using System.Collections.Generic;

namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    public class AppStartupConfig
    {
        public string ApplicationId { get; set; }

        public string ApplicationDisplayName { get; set; }

        public string UpgradeCode { get; set; }

        public string LogoSource { get; set; }

        public string SplashScreenSource { get; set; }

        public string WallpaperSource { get; set; }

        public List<string> AvailableCountries { get; set; }

        public string SupportEmail { get; set; }

        public string SupportUrl { get; set; }
    }
}
