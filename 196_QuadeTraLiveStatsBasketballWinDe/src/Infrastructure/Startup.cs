/*
 * Startup model that carries the MeltaniaRules override flag alongside the environment and
 * support-mode settings handled by the base class. The second constructor also passes a web host
 * port to the base.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.AspNet;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class Startup : StartupModelBase
    {
        public bool OverrideWithMeltaniaRules { get; }

        public Startup(EnvironmentType? environmentType, bool isSupportMode, bool overrideWithMeltaniaRules)
            : base(environmentType, isSupportMode)
        {
            OverrideWithMeltaniaRules = overrideWithMeltaniaRules;
        }

        public Startup(EnvironmentType? environmentType, bool isSupportMode, bool overrideWithMeltaniaRules, int webHostPort)
            : base(environmentType, isSupportMode, webHostPort)
        {
            OverrideWithMeltaniaRules = overrideWithMeltaniaRules;
        }

    }
}
