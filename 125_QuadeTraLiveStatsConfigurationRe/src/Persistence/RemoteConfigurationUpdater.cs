/*
 * Refreshes the masked remote configuration file from the application data service and tells the
 * caller whether the file's content changed. UpdateConfigurationAsync hashes the file, then
 * fetches values; if the fetch fails, it falls back to the last JSON stored in the settings
 * repository. It writes the result masked to the file and hashes again, and differing hashes mean
 * a reload is needed. A successful fetch also records the JSON and the current UTC time in the
 * repository, which feed the fallback and the reported timestamp.
 */
using System.Collections.Immutable;
using QuadeTra.LiveStats.ApplicationData.Client.V1;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence.Json;
using QuadeTra.LiveStats.Configuration.Remote.Extensions;
using QuadeTra.LiveStats.Configuration.Remote.IO;
using QuadeTra.LiveStats.Configuration.Remote.Models;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Webapi.Client.Exceptions;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Configuration.Remote.Persistence;

public sealed class RemoteConfigurationUpdater : IRemoteConfigurationUpdater
{
    private readonly IApplicationDataClient _applicationDataClient;
    private readonly IApplicationSettingsRepository _applicationSettingsRepository;
    private readonly ILiveStatsEnvironment _environment;
    private readonly IFileSystem _fileSystem;
    private readonly ILogger<RemoteConfigurationUpdater> _logger;
    private readonly string _remoteConfigurationFilePath;

    public RemoteConfigurationUpdater(
        ILogger<RemoteConfigurationUpdater> logger,
        IApplicationDataClient applicationDataClient,
        IApplicationSettingsRepository applicationSettingsRepository,
        ILiveStatsEnvironment environment,
        string remoteConfigurationFilePath) :
        this(
            logger,
            applicationDataClient,
            applicationSettingsRepository,
            environment,
            FileSystemWrapper.Default,
            remoteConfigurationFilePath)
    {
    }

    /// <summary>
    /// Lets code inside the assembly substitute the IFileSystem; the public constructor passes
    /// FileSystemWrapper.Default.
    /// </summary>
    internal RemoteConfigurationUpdater(
        ILogger<RemoteConfigurationUpdater> logger,
        IApplicationDataClient applicationDataClient,
        IApplicationSettingsRepository applicationSettingsRepository,
        ILiveStatsEnvironment environment,
        IFileSystem fileSystem,
        string remoteConfigurationFilePath)
    {
        _applicationDataClient = applicationDataClient;
        _applicationSettingsRepository = applicationSettingsRepository;
        _environment = environment;
        _logger = logger;
        _fileSystem = fileSystem;
        _remoteConfigurationFilePath = remoteConfigurationFilePath;
    }

    public async Task<ConfigurationUpdateResult> UpdateConfigurationAsync(CancellationToken cancellationToken = default)
    {
        // Taken before any write, so it reflects the file as consumers last saw it; a missing file
        // gives an empty string.
        var previousConfigFileChecksum = _fileSystem.CalculateFileChecksum(_remoteConfigurationFilePath);
        var updatedChecksum = await UpdateConfigurationFileAsync(_remoteConfigurationFilePath, cancellationToken);

        // Example: with no file before and a write now, the comparison is "" against a
        // 64-character hash, so a reload is required. Rewriting identical JSON gives equal hashes
        // and no reload.
        var isConfigurationReloadRequired = !string.Equals(updatedChecksum, previousConfigFileChecksum, StringComparison.OrdinalIgnoreCase);

        if (isConfigurationReloadRequired)
        {
            _logger.LogInformation("Remote configuration updated. Configuration reload is required.");
        }

        // LastUpdatedOnUtc comes from the repository, so it is the time of the last successful
        // fetch. That can be older than this call when the fallback was used, and it is null if no
        // fetch has ever succeeded.
        return new ConfigurationUpdateResult
        {
            IsConfigurationReloadRequired = isConfigurationReloadRequired,
            LastUpdatedOnUtc = _applicationSettingsRepository.GetLastRemoteConfigUpdateOnUtc(),
        };
    }

    private async Task<string> UpdateConfigurationFileAsync(string configFilePath, CancellationToken cancellationToken)
    {
        var configValuesJson = await GetRemoteConfigurationValuesJsonAsync(cancellationToken);

        // Null or whitespace JSON (a failed fetch with no stored fallback) leaves the existing
        // file untouched, so the checksum comparison reports no change.
        if (!string.IsNullOrWhiteSpace(configValuesJson))
        {
            _logger.LogInformation("Writing remote configuration values.");
            // Written masked, to match the unmask step in RemoteConfigurationReaderFactory.
            _fileSystem.WriteAllText(configFilePath, DataFuscator.Obfuscate(configValuesJson));
        }

        // Hashed from disk rather than from the JSON, so the result is comparable with the hash
        // taken before the update.
        return _fileSystem.CalculateFileChecksum(configFilePath);
    }

    private async Task<string?> GetRemoteConfigurationValuesJsonAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Fetching remote configuration values.");

        var configValues = await GetConfigurationValuesFromRemoteAsync(cancellationToken);

        // Null means the fetch failed, because both catch branches in
        // GetConfigurationValuesFromRemoteAsync return null.
        if (configValues == null)
        {
            _logger.LogInformation("Fallback to last known remote configuration values.");
            // Returns the stored JSON without touching the stored timestamp; before any successful
            // fetch this is the empty default.
            return _applicationSettingsRepository.GetLastKnownRemoteConfig();
        }

        var configValuesJson = GetConfigurationValuesAsJson(configValues);

        // Stored only after a successful fetch, so the fallback holds the most recent values the
        // service returned.
        _applicationSettingsRepository.SetLastKnownRemoteConfig(configValuesJson);
        _applicationSettingsRepository.SetLastRemoteConfigUpdateOnUtc(DateTime.UtcNow);

        return configValuesJson;
    }

    private async Task<IReadOnlyDictionary<string, object>?> GetConfigurationValuesFromRemoteAsync(CancellationToken cancellationToken)
    {
        var applicationMetadata = _environment.ApplicationMetadata;

        // The application type is sent as the enum's integer value.
        var applicationType = (int)applicationMetadata.ApplicationType;
        var majorMinorPatchVersion = applicationMetadata.VersionInfo.MajorMinorPatchVersion();
        // A new correlation id is generated for every fetch.
        var correlationId = Guid.NewGuid().ToString();

        try
        {
            var configuration = await _applicationDataClient.GetConfigurationAsync(
                applicationType,
                _environment.SportId,
                _environment.GetLeague(),
                majorMinorPatchVersion,
                correlationId,
                cancellationToken);

            return configuration.Values;
        }
        catch (WebapiResponseException e)
        {
            _logger.LogError(e, "Malformed remote configuration response.");
            return null;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to fetch remote configuration values.");
            return null;
        }
    }

    private static string GetConfigurationValuesAsJson(IReadOnlyDictionary<string, object> configurationValues)
    {
        var configWriter = new JsonConfigurationWriter();

        // Each key/value pair from the service becomes a top-level entry written through
        // JsonConfigurationWriter.
        foreach (var (key, value) in configurationValues)
        {
            configWriter.WriteValue(key, value);
        }

        return configWriter.ToJson();
    }
}
