/*
 * Builds environments of one concrete type. GetExistingEnvironments hands the abstract
 * CreateLiveStatsEnvironment to the base class's ScanDirectory, then orders the results by
 * LastAccessedDate, newest first. The EnvironmentType overload derives the directory and details
 * itself before delegating to that same abstract method.
 */
using System;
using System.IO;
using System.Linq;

namespace QuadeTra.LiveStats.Configuration.Environments
{
	/// <summary>
	/// TLiveStatsEnvironment is covariant, so a factory of a derived environment type can stand
	/// where one of its base type is expected.
	/// </summary>
	public interface ILiveStatsEnvironmentFactory<out TLiveStatsEnvironment, TEnvironmentConfiguration>
		where TLiveStatsEnvironment : LiveStatsEnvironmentBase<TEnvironmentConfiguration>
		where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
	{
		TLiveStatsEnvironment[] GetExistingEnvironments(string rootDirectoryPath);

		TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath);

		TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentType type, string rootDirectoryPath);
	}

	public abstract class LiveStatsEnvironmentFactoryBase<TLiveStatsEnvironment, TEnvironmentConfiguration>
		: LiveStatsEnvironmentFactoryBase,
			ILiveStatsEnvironmentFactory<TLiveStatsEnvironment, TEnvironmentConfiguration>
		where TLiveStatsEnvironment : LiveStatsEnvironmentBase<TEnvironmentConfiguration>
		where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
	{
		public TLiveStatsEnvironment[] GetExistingEnvironments(string rootDirectoryPath)
		{
			return ScanDirectory<TLiveStatsEnvironment>(rootDirectoryPath, CreateLiveStatsEnvironment)
				.OrderByDescending(e => e.Details.LastAccessedDate)
				.ToArray();
		}

		public TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentType type, string rootDirectoryPath)
		{
			// The directory name depends only on the type, so environments of one type under a
			// given root share one path. The new details carry the current UTC time.
			var environmentDirectoryPath = Path.Combine(rootDirectoryPath, LiveStatsEnvironmentBase.GetEnvironmentDirectoryName(type));
			var details = new EnvironmentDetails(type, DateTime.UtcNow);
			return CreateLiveStatsEnvironment(details, environmentDirectoryPath);
		}

		public abstract TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details,
			string environmentDirectoryPath);
	}
}
