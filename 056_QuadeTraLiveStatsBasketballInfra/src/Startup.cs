/*
 * Extends the base startup model with a read-only OverrideWithMeltaniaRules flag, which either
 * constructor sets. The two constructors differ only in whether a web host port is passed to the
 * base.
 */
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.AspNet;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class Startup : StartupModelBase
    {
        public bool OverrideWithMeltaniaRules { get; }

        public Startup(EnvironmentType? environmentType, bool isSupportMode, bool overrideWithMeltaniaRules) : base(environmentType, isSupportMode)
        {
            OverrideWithMeltaniaRules = overrideWithMeltaniaRules;
        }

        public Startup(EnvironmentType? environmentType, bool isSupportMode, int webHostPort, bool overrideWithMeltaniaRules) :
            base(environmentType, isSupportMode, webHostPort)
        {
            OverrideWithMeltaniaRules = overrideWithMeltaniaRules;
        }
    }
}
