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
		public new TApplicationMetadata ApplicationMetadata { get; }

		protected LiveStatsEnvironment(EnvironmentDetails details, string directoryPath,
			TApplicationMetadata applicationMetadata) : base(details, directoryPath, applicationMetadata)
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
		private readonly IApplicationMetadata _applicationMetadata;

		public new TEnvironmentConfiguration Configuration { get; private set; }

		/// <summary>
		/// The metadata given by LiveStatsEnvironment{TEnvironmentConfiguration, TApplicationMetadata};
		/// null for an environment that keeps its own.
		/// </summary>
		public override IApplicationMetadata ApplicationMetadata => _applicationMetadata;

		protected LiveStatsEnvironmentBase(EnvironmentDetails details, string directoryPath,
			IApplicationMetadata applicationMetadata = null) : base(null, details, directoryPath)
		{
			_applicationMetadata = applicationMetadata;
		}

		/// <summary>
		/// This form of environment has one source of default values.
		/// </summary>
		protected abstract IConfigurationReader GetDefaultsReader();

		protected override IEnumerable<IConfigurationReader> GetConfigurationReaders()
		{
			yield return GetDefaultsReader();
		}

		protected sealed override void WriteConfiguration(IConfigurationWriter writer)
		{
			// Configuration is set only by ClearConfiguration, so that must have run before any
			// read or write. The base configuration follows, so a value changed through
			// ILiveStatsEnvironment.Configuration is what gets saved.
			Configuration.Save(writer);
			base.Configuration.Save(writer);
		}

		protected sealed override void ReadConfiguration(IConfigurationReader reader)
		{
			Configuration.Load(reader);
			base.Configuration.Load(reader);
		}

		protected override void ClearConfiguration()
		{
			// Replaces the objects rather than resetting them, so Load then overlays onto the new
			// instances' default values. The base configuration, which ILiveStatsEnvironment gives,
			// is filled from the same readers.
			Configuration = new TEnvironmentConfiguration();
			base.Configuration = new EnvironmentConfiguration();
		}
	}
}
