/*
 * Exposes remote configuration JSON through the standard reader interface. The JSON is parsed
 * once, at construction, into a JsonConfigurationReader, and every key and section lookup is
 * delegated to it. GetConfiguration adds typed object lookup, passing null as the default value.
 */
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Configuration.Persistence.Json;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration.Remote.Persistence;

internal sealed partial class RemoteConfigurationReader : IRemoteConfigurationReader
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<RemoteConfigurationReader>();
    private readonly IConfigurationReader _innerConfigurationReader;

    public RemoteConfigurationReader(string remoteConfigurationJsonContent)
    {
        // Parsing happens here, so a failure surfaces from the constructor.
        // RemoteConfigurationReaderFactory.Create catches any exception raised from it.
        _innerConfigurationReader = JsonConfigurationReader.FromJson(remoteConfigurationJsonContent);
    }

    public T GetValueOrDefault<T>(string key, T defaultValue)
    {
        return _innerConfigurationReader.GetValueOrDefault(key, defaultValue);
    }

    public T GetValueOrDefault<T>(string section, string key, T defaultValue)
    {
        return _innerConfigurationReader.GetValueOrDefault(section, key, defaultValue);
    }

    public bool TryGetValue<T>(string key, out T value)
    {
        return _innerConfigurationReader.TryGetValue(key, out value);
    }

    public bool TryGetValue<T>(string section, string key, out T value)
    {
        return _innerConfigurationReader.TryGetValue(section, key, out value);
    }

    /// <summary>
    /// A configuration type is stored under its type name, as the default readers store it (for
    /// example "featureConfiguration").
    /// </summary>
    public T? GetConfiguration<T>() where T : class
    {
        // typeof(T).Name omits the namespace and generic arguments, so two types with the same
        // simple name share one key.
        return _innerConfigurationReader.GetValueOrDefault<T?>(typeof(T).Name, null);
    }
}
