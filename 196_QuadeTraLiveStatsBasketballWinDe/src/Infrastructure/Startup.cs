using QuadeTra.LiveStats.Configuration;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// Startup choices as built by CommandLineOptions. A null EnvironmentType means no environment
    /// switch was given.
    /// </summary>
    public class Startup
    {
        public EnvironmentType? EnvironmentType { get; }

        public bool IsSupportMode { get; }

        public bool OverrideWithMeltaniaRules { get; }

        public Startup(EnvironmentType? environmentType, bool isSupportMode, bool overrideWithMeltaniaRules)
        {
            EnvironmentType = environmentType;
            IsSupportMode = isSupportMode;
            OverrideWithMeltaniaRules = overrideWithMeltaniaRules;
        }

    }
}
