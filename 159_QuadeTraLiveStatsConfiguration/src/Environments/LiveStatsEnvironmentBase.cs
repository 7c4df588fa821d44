/*
 * Lays out an environment directory on disk and runs its configuration life cycle; subclasses
 * supply the readers and the read, write and clear steps. Use creates the storage and config
 * folders, rebuilds the configuration, then stamps environment.json with the current UTC time. A
 * rebuild clears the configuration, applies each subclass reader, then applies config/config.json
 * through a decorator that also gets the default-value-only keys. If that file is missing, it is
 * created by saving. Saving gives the same readers to a writer decorator before the JSON is
 * written to config.json.
 */
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Configuration.Persistence.Json;
using System.IO;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Configuration.Environments;

public abstract class LiveStatsEnvironmentBase : ILiveStatsEnvironment
{
    protected const string StorageDirectoryName = "storage";
    protected const string ConfigDirectoryName = "config";
    protected const string ConfigFileName = "config.json";
    
    /// <summary>
    /// Visible inside the assembly so the factory can find environment directories by this file.
    /// </summary>
    protected internal const string EnvironmentJsonFileName = "environment.json";

    public abstract IApplicationMetadata ApplicationMetadata { get; }

    // Environment details section.
    public EnvironmentConfiguration Configuration { get; protected set; }

    public int SportId => Configuration.SportId;
    
    public EnvironmentDetails Details { get; }

    // Path properties
    public string DirectoryPath { get; }

    public string EnvironmentFilePath => Path.Combine(DirectoryPath, EnvironmentJsonFileName);

    public string StorageDirectoryPath => Path.Combine(DirectoryPath, StorageDirectoryName);

    public string ConfigDirectoryPath => Path.Combine(DirectoryPath, ConfigDirectoryName);

    /// <summary>
    /// For DirectoryPath root/PROD this gives root/PROD/config/config.json, next to
    /// root/PROD/storage and root/PROD/environment.json.
    /// </summary>
    public string ConfigFilePath => Path.Combine(ConfigDirectoryPath, ConfigFileName);


    protected LiveStatsEnvironmentBase(EnvironmentConfiguration configuration, EnvironmentDetails details, string directoryPath)
    {
        Configuration = configuration;
        Details = details;
        DirectoryPath = directoryPath;
    }

    public void Use()
    {
        // Directories come first because both the config save and the environment.json write need
        // them; CreateDirectory also creates DirectoryPath itself.
        EnsureEnvironmentDirectoriesExist();
        EnsureConfigurationExists();
        SaveEnvironmentJson();
    }

    public void SaveEnvironmentJson()
    {
        // The factory sorts environments on this timestamp, newest first, so each save moves this
        // environment to the front of the list.
        Details.LastAccessedDate = DateTime.UtcNow;
        var environmentDetailsJson = JsonConvert.SerializeObject(Details);
        File.WriteAllText(EnvironmentFilePath, environmentDetailsJson);
    }

    public void SaveConfiguration()
    {
        var jsonProvider = new JsonConfigurationWriter();
        IEnumerable<IConfigurationReader> configurationReaders = GetConfigurationReaders();
        // Values written by WriteConfiguration pass through this decorator, which holds the
        // environment's readers, before SaveToFile writes the JSON.
        var customJsonWriter = new CustomConfigurationWriterDecorator(jsonProvider, configurationReaders);
        WriteConfiguration(customJsonWriter);
        jsonProvider.SaveToFile(ConfigFilePath);
    }

    private void EnsureEnvironmentDirectoriesExist()
    {
        Directory.CreateDirectory(StorageDirectoryPath);
        Directory.CreateDirectory(ConfigDirectoryPath);
    }

    private void EnsureConfigurationExists()
    {
        // Clearing first makes every rebuild start from a fresh configuration.
        ClearConfiguration();

        foreach (IConfigurationReader reader in GetConfigurationReaders())
        {
            // Readers are applied in the order the subclass returns them, before the file.
            ReadConfiguration(reader);
        }

        // Load configured values and override defaults
        string configFilePath = ConfigFilePath;

        if (File.Exists(configFilePath))
        {
            IConfigurationReader readerFromFile = JsonConfigurationReader.FromFile(configFilePath);

            // This key set is handed to the decorator together with the file reader.
            IReadOnlySet<(string section, string key)> keysMarkedShowAsCurrentlyUsed = EnvironmentConfiguration.GetDefaultValueOnlyPropertyKeys();
            ReadConfiguration(new CustomConfigurationReaderDecorator(readerFromFile, keysMarkedShowAsCurrentlyUsed));
        }
        else
        {
            // No file yet: the values just gathered from the readers are written, so the next Use
            // finds a config.json.
            SaveConfiguration();
        }
    }

    protected abstract IEnumerable<IConfigurationReader> GetConfigurationReaders();
    protected abstract void WriteConfiguration(IConfigurationWriter writer);
    protected abstract void ReadConfiguration(IConfigurationReader reader);
    protected abstract void ClearConfiguration();

    public abstract string GetLeague();

    /// <summary>
    /// Maps a type to an upper-case folder name, for example Uat to UAT; an undefined enum value
    /// throws.
    /// </summary>
    internal static string GetEnvironmentDirectoryName(EnvironmentType environmentType)
    {
        return environmentType switch
        {
            EnvironmentType.Production => "PROD",
            EnvironmentType.Uat => "UAT",
            EnvironmentType.Test => "TEST",
            _ => throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null),
        };
    }
}
