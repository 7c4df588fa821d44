/*
 * Binds an environment to a league value and supplies the readers and the read, write and clear
 * steps that the base class calls. Readers come from the injected factories. Each factory is asked
 * once, with the league, this environment and the metadata. Null results are dropped and the
 * remaining readers are cached for the life of the environment.
 */
namespace QuadeTra.LiveStats.Configuration.Environments;

using Application;
using Persistence;

public class LiveStatsEnvironment<T> : LiveStatsEnvironmentBase
{
    private readonly IEnumerable<IEnvironmentConfigurationReaderFactory<T>> _configurationReaderFactories;
    private IConfigurationReader[] _configurationReaders;
    
    public override IApplicationMetadata ApplicationMetadata { get; }

    public T League { get; }


    public LiveStatsEnvironment(IEnumerable<IEnvironmentConfigurationReaderFactory<T>> configurationReaderFactories, EnvironmentConfiguration configuration,
        EnvironmentDetails details, string directoryPath, IApplicationMetadata applicationMetadata, T league)
        : base(configuration, details, directoryPath)
    {
        _configurationReaderFactories = configurationReaderFactories;
        ApplicationMetadata = applicationMetadata;
        League = league;
    }

    protected override IEnumerable<IConfigurationReader> GetConfigurationReaders()
    {
        // ToArray runs the lazy iterator once and ??= keeps the array, so later calls reuse the
        // same readers without asking the factories again.
        return _configurationReaders ??= CreateConfigurationReaders().ToArray();
    }
    
    protected sealed override void WriteConfiguration(IConfigurationWriter writer)
    {
        Configuration.Save(writer);
    }

    protected sealed override void ReadConfiguration(IConfigurationReader reader)
    {
        Configuration.Load(reader);
    }

    protected override void ClearConfiguration()
    {
        // Replaces the configuration with a fresh instance, so values from an earlier load do not
        // survive a reload.
        Configuration = new EnvironmentConfiguration();
    }

    public override string GetLeague()
    {
        // For a reference-type league that is null, this call throws.
        return League.ToString();
    }

    private IEnumerable<IConfigurationReader> CreateConfigurationReaders()
    {
        foreach (var factory in _configurationReaderFactories)
        {
            // Passes this fully constructed environment, so a factory can read its paths and
            // details.
            var reader = factory.Create(League, this, ApplicationMetadata);

            if (reader != null)
            {
                yield return reader;
            }
        }
    }
}
