using QuadeTra.LiveStats.Configuration.Application;

namespace QuadeTra.LiveStats.Configuration.Environments;

/// <summary>
/// If configuration loading from specific league is required use LiveStatsEnvironment implementation, otherwise this interface is more generic
/// and do not have league value handling. It's function is using environment abilities to manage configuration file, exposing configuration
/// and basic environment information.
/// </summary>
public interface ILiveStatsEnvironment
{
    /// <summary>
    /// Replaced with a new instance each time the environment is used, so cached references can go
    /// stale.
    /// </summary>
    EnvironmentConfiguration Configuration { get; } 
    
    IApplicationMetadata ApplicationMetadata { get; }
    
    EnvironmentDetails Details { get; }

    string DirectoryPath { get; }
    
    int SportId { get; }
    
    void SaveConfiguration();

    /// <summary>
    /// The league as text, so callers need not know the league type.
    /// </summary>
    string GetLeague();
}
