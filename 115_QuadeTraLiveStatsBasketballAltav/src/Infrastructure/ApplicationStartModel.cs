/*
 * Immutable holder of the chosen startup settings: an optional environment, which may be null, and
 * whether support mode is on.
 */
using QuadeTra.LiveStats.Configuration;
namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
    public class ApplicationStartModel
    {
        public EnvironmentType? EnvironmentType { get; }
        public bool IsSupportMode { get; }

        public ApplicationStartModel(EnvironmentType? environmentType, bool isSupportMode)
        {
            EnvironmentType = environmentType;
            IsSupportMode = isSupportMode;
        }
    }
}
