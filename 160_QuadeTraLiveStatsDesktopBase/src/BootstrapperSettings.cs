/*
 * Immutable set of startup inputs read by BootstrapperBase: optional environment type and web host
 * port, the profile folder path, assemblies, secrets and league value. A null EnvironmentType or
 * WebHostPort means no explicit choice was made.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using System.Reflection;

namespace QuadeTra.LiveStats.DesktopBase
{
    public class BootstrapperSettings<T>
    {
        public BootstrapperSettings(EnvironmentType? environmentType, string profileFolderPath, Assembly[] liveStatsAssemblies, SecretsProvider secretsProvider, T league, Assembly executingAssembly, int? webHostPort = null)
        {
            EnvironmentType = environmentType;
            ProfileFolderPath = profileFolderPath;
            LiveStatsAssemblies = liveStatsAssemblies;
            SecretsProvider = secretsProvider;
            League = league;
            ExecutingAssembly = executingAssembly;
            WebHostPort = webHostPort;
        }

        public Assembly[] LiveStatsAssemblies { get; }
        public Assembly ExecutingAssembly { get; }
        public EnvironmentType? EnvironmentType { get; }
        public string ProfileFolderPath { get; }
        public int? WebHostPort { get; }
        public SecretsProvider SecretsProvider { get; }
        public T League { get; }
    }
}
