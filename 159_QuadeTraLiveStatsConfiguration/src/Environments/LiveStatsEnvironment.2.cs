using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Persistence;

namespace QuadeTra.LiveStats.Configuration.Environments
{
	/// <summary>
	/// Environment that also carries application metadata, fixed at construction.
	/// </summary>
	public abstract class LiveStatsEnvironment<TEnvironmentConfiguration, TApplicationMetadata>
		: LiveStatsEnvironmentBase<TEnvironmentConfiguration>
		where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
		where TApplicationMetadata : IApplicationMetadata
	{
		public TApplicationMetadata ApplicationMetadata { get; }

		protected LiveStatsEnvironment(EnvironmentDetails details, string directoryPath,
			TApplicationMetadata applicationMetadata) : base(details, directoryPath)
		{
			ApplicationMetadata = applicationMetadata;
		}
	}

	/// <summary>
	/// Binds the base environment's read, write and clear steps to one typed configuration object.
	/// </summary>
	public abstract class LiveStatsEnvironmentBase<TEnvironmentConfiguration> : LiveStatsEnvironmentBase
		where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
	{
		public TEnvironmentConfiguration Configuration { get; private set; }

		protected LiveStatsEnvironmentBase(EnvironmentDetails details, string directoryPath) : base(details, directoryPath) { }

		protected sealed override void WriteConfiguration(IConfigurationWriter writer)
		{
			// Configuration is set only by ClearConfiguration, so that must have run before any
			// read or write.
			Configuration.Save(writer);
		}

		protected sealed override void ReadConfiguration(IConfigurationReader reader)
		{
			Configuration.Load(reader);
		}

		protected override void ClearConfiguration()
		{
			// Replaces the object rather than resetting it, so Load then overlays onto the new
			// instance's default values.
			Configuration = new TEnvironmentConfiguration();
		}
	}
}
