/*
 * Builds league-typed environments, either from existing directories under a root path or as new
 * ones from an environment type or from saved details.
 */
namespace QuadeTra.LiveStats.Configuration.Environments;

public interface ILiveStatsEnvironmentFactory<T>
{
    LiveStatsEnvironment<T>[] GetExistingEnvironments(string rootDirectoryPath);

    LiveStatsEnvironment<T> CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath);

    LiveStatsEnvironment<T> CreateLiveStatsEnvironment(EnvironmentType type, string rootDirectoryPath);
}
