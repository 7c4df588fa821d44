/*
 * Keeps a GlobalConfiguration in step with a GlobalConfig.json file in a given directory. It loads
 * the file once at construction and writes it again on each SaveConfig call. Load and save
 * failures are logged and swallowed, so the in-memory configuration stays usable either way.
 */
using QuadeTra.LiveStats.Configuration.Persistence.Json;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration;

public sealed class GlobalConfigurationManager : IGlobalConfigurationManager
{
    private const string ConfigFileName = "GlobalConfig.json";
    private static readonly ILogger _logger = LoggerManager.GetLogger<GlobalConfigurationManager>();

    private readonly string _configFileFullPath;

    public DateTime? LastConfigModificationDateUtc { get; private set; }

    public GlobalConfiguration Configuration { get; }

    public GlobalConfigurationManager(string configDirectoryPath, GlobalConfiguration defaultConfiguration)
    {
        _configFileFullPath = Path.Combine(configDirectoryPath, ConfigFileName);
        // The caller's object itself becomes Configuration, so Load overwrites its fields in
        // place.
        Configuration = defaultConfiguration;
        Init();
    }

    public GlobalConfigurationManager(string configDirectoryPath)
    {
        _configFileFullPath = Path.Combine(configDirectoryPath, ConfigFileName);
        Configuration = new GlobalConfiguration();
        Init();
    }

    private void Init()
    {
        // When the file is absent, the defaults stay and LastConfigModificationDateUtc remains
        // null.
        if (File.Exists(_configFileFullPath))
        {
            try
            {
                var config = JsonConfigurationReader.FromFile(_configFileFullPath);
                Configuration.Load(config);
                // This is reached only after a successful load, so a failed load leaves the
                // timestamp null.
                LastConfigModificationDateUtc = File.GetLastWriteTimeUtc(_configFileFullPath);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error loading global config file {0}", _configFileFullPath);
            }
        }
    }

    public bool SaveConfig()
    {
        try
        {
            var config = new JsonConfigurationWriter();
            Configuration.Save(config);
            config.SaveToFile(_configFileFullPath);
            // Records the save time from the clock rather than reading the file's write time back.
            LastConfigModificationDateUtc = DateTime.UtcNow;
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error saving global config file {0}", _configFileFullPath);
            return false;
        }
    }
}
