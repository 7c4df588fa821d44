/*
 * Finds and builds environments for a league. ScanDirectory looks at each direct subdirectory of a
 * root path and yields an environment for each one that holds an environment.json that
 * deserializes. Files that fail to load are logged and skipped. The generic factory wraps each
 * result in a LiveStatsEnvironment<T> with a fresh EnvironmentConfiguration and its stored reader
 * factories, metadata and league. It lists existing environments with the most recently accessed
 * first. New environments go under the root in a folder named for their type, for example
 * Production under root/PROD.
 */
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Configuration.Environments;

public abstract class LiveStatsEnvironmentFactoryBase
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<LiveStatsEnvironmentFactoryBase>();

    protected IEnumerable<T> ScanDirectory<T>(string rootDirectoryPath, Func<EnvironmentDetails, string, T> constructEnvironment)
    {
        // Only direct subdirectories are listed, not nested ones.
        var directories = Directory.GetDirectories(rootDirectoryPath);
        
        foreach (var directory in directories)
        {
            var environmentJsonFileFullPath = Path.Combine(directory, LiveStatsEnvironmentBase.EnvironmentJsonFileName);
            
            if (File.Exists(environmentJsonFileFullPath))
            {
                EnvironmentDetails details = TryLoadEnvironmentDetails(environmentJsonFileFullPath);

                // A null result is skipped just like a failed load.
                if (details != null)
                {
                    yield return constructEnvironment(details, directory);
                }
            }
        }
    }

    private static EnvironmentDetails TryLoadEnvironmentDetails(string environmentJsonFileFullPath)
    {
        try
        {
            return JsonConvert.DeserializeObject<EnvironmentDetails>(File.ReadAllText(environmentJsonFileFullPath));
        }
        catch (Exception ex)
        {
            // The error is logged and swallowed, so one damaged file does not stop the scan.
            _logger.Error(ex, "Error loading environment config file {0}", environmentJsonFileFullPath);

            return null;
        }
    }
}

/// <summary>
/// Declares the same three operations typed to LiveStatsEnvironmentBase, for use without knowing T.
/// </summary>
public abstract class LiveStatsEnvironmentFactory : LiveStatsEnvironmentFactoryBase
{
    public abstract LiveStatsEnvironmentBase[] GetExistingEnvironments(string rootDirectoryPath);

    public abstract LiveStatsEnvironmentBase CreateLiveStatsEnvironment(EnvironmentType type, string rootDirectoryPath);

    public abstract LiveStatsEnvironmentBase CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath);
}

public class LiveStatsEnvironmentFactory<T> : LiveStatsEnvironmentFactoryBase, ILiveStatsEnvironmentFactory<T>
{
    private readonly IEnumerable<IEnvironmentConfigurationReaderFactory<T>> _configurationReaderFactories;
    private readonly IApplicationMetadata _applicationMetadata;
    private readonly T _league;


    public LiveStatsEnvironmentFactory(IEnumerable<IEnvironmentConfigurationReaderFactory<T>> configurationReaderFactories, IApplicationMetadata applicationMetadata, T league)
    {
        _configurationReaderFactories = configurationReaderFactories;
        _applicationMetadata = applicationMetadata;
        _league = league;
    }

    public LiveStatsEnvironment<T>[] GetExistingEnvironments(string rootDirectoryPath)
    {
        // The method group binds to the (EnvironmentDetails, string) overload. The sort is stable,
        // so environments with equal timestamps keep the order the scan found them in.
        return ScanDirectory(rootDirectoryPath, CreateLiveStatsEnvironment)
            .OrderByDescending(e => e.Details.LastAccessedDate)
            .ToArray();
    }

    public LiveStatsEnvironment<T> CreateLiveStatsEnvironment(EnvironmentType type, string rootDirectoryPath)
    {
        var environmentDirectoryName = LiveStatsEnvironmentBase.GetEnvironmentDirectoryName(type);
        var environmentDirectoryPath = Path.Combine(rootDirectoryPath, environmentDirectoryName);
        // Only the objects are built here; the directory and files appear when Use runs on the
        // result.
        var details = new EnvironmentDetails(type, DateTime.UtcNow);

        return CreateLiveStatsEnvironment(details, environmentDirectoryPath);
    }

    public LiveStatsEnvironment<T> CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath)
    {
        // Each environment gets its own empty configuration but shares the factory's reader
        // factories, metadata and league.
        return new LiveStatsEnvironment<T>(_configurationReaderFactories, new EnvironmentConfiguration(), details, environmentDirectoryPath, _applicationMetadata, _league);
    }
}
