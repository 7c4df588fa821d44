/*
 * Configuration holding one switch that forces the Tvfeed license option to "yes".
 */
namespace QuadeTra.LiveStats.Licensing.Models
{
    public class LicenseConfig
    {
        public bool OverrideTvFeedToEnabled { get; set; }

        public LicenseConfig(bool overrideTvFeedToEnabled)
        {
            OverrideTvFeedToEnabled = overrideTvFeedToEnabled;
        }
    }
}
