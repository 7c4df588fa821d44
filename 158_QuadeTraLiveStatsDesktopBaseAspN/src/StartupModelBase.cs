/*
 * Immutable startup settings: an optional environment type, a support mode flag and an optional
 * web host port. The two-argument constructor leaves the port null; only the three-argument one
 * sets it.
 */
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    public abstract class StartupModelBase
    {
        public EnvironmentType? EnvironmentType { get; }
        public bool IsSupportMode { get; }
        public int? WebHostPort { get; }

        protected StartupModelBase(EnvironmentType? environmentType, bool isSupportMode)
        {
            EnvironmentType = environmentType;
            IsSupportMode = isSupportMode;
        }

        protected StartupModelBase(EnvironmentType? environmentType, bool isSupportMode, int webHostPort)
        {
            EnvironmentType = environmentType;
            IsSupportMode = isSupportMode;
            WebHostPort = webHostPort;
        }
    }
}
