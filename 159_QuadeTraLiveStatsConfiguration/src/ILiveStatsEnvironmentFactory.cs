/*
 * Creates typed environments either from existing details plus a directory or from an environment
 * type under a root directory, and lists the environments already present under a root.
 */
namespace QuadeTra.LiveStats.Configuration
{
	public interface ILiveStatsEnvironmentFactory<out TLiveStatsEnvironment, TEnvironmentConfiguration>
		where TLiveStatsEnvironment : LiveStatsEnvironmentBase<TEnvironmentConfiguration>
		where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
	{
		TLiveStatsEnvironment[] GetExistingEnvironments(string rootDirectoryPath);
		TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath);
		TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentType type, string rootDirectoryPath);
	}
}
