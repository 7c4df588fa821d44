/*
 * Supplies typed feature configuration from the remote configuration file. Each call asks the
 * reader factory for a fresh reader for the provider's environment, with no caching between calls,
 * so a file rewritten by an update is read on the next call. If the factory returns null, or a
 * reader that is not an IRemoteConfigurationReader, the result is null. Any exception is logged
 * and also yields null.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Features;
using QuadeTra.LiveStats.Configuration.Remote.Persistence;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration.Remote.Features;

public sealed class RemoteFeatureConfigurationProvider<T> : IFeatureConfigurationProvider
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<RemoteFeatureConfigurationProvider<T>>();
    private readonly LiveStatsEnvironment<T> _environment;
    private readonly IEnvironmentConfigurationReaderFactory<T> _configurationReaderFactory;

    public RemoteFeatureConfigurationProvider(
        LiveStatsEnvironment<T> environment,
        IEnvironmentConfigurationReaderFactory<T> configurationReaderFactory)
    {
        _environment = environment;
        _configurationReaderFactory = configurationReaderFactory;
    }

    public TValue? GetFeatureConfiguration<TValue>() where TValue : class
    {
        try
        {
            return (_configurationReaderFactory
                .Create(_environment.League, _environment, _environment.ApplicationMetadata) as
                IRemoteConfigurationReader)?.GetConfiguration<TValue>();
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to retrieve remote feature configuration.");
            return default;
        }
    }
}
