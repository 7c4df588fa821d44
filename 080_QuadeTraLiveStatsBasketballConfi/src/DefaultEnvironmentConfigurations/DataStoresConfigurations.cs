/*
 * Gathers the data-store keys into a new dictionary on each call. The two SQLite file paths are
 * joined to the environment's storage directory, and the flags and remote key are passed through
 * as given.
 */
using System.IO;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
/// The local database files sit in the environment's storage folder; the remote data store and the
/// game options come from the league's reader.
/// </summary>
internal static class DataStoresConfigurations
{
    private const string EventStoreDbName = "EventStore.sqlite";
    private const string LocalDataDbName = "LocalData.sqlite";

    /// <summary>
    /// Path.Combine adds the directory separator, so the event store path is the storage folder, a
    /// separator, then EventStore.sqlite. The remote store's key is filed under ApplicationKey, the
    /// same key name the reader base uses for the product key.
    /// </summary>
    public static Dictionary<string, object> Values(
        LiveStatsEnvironmentBase environment,
        League league,
        ApplicationType applicationType,
        string remoteDataStoreApplicationKey,
        bool isRemoteDataStoreEnabled,
        bool isPostGameEditsEnabled,
        bool isPostGameEditsAllowedOnlyWithLicense,
        bool isTrainingGameEnabled)
        => new()
        {
            { "EventStoreDatabaseName", Path.Combine(environment.StorageDirectoryPath, EventStoreDbName) },
            { "LocalDataDatabaseName", Path.Combine(environment.StorageDirectoryPath, LocalDataDbName) },
            { "IsRemoteDataStoreEnabled", isRemoteDataStoreEnabled },
            { "ApplicationKey", remoteDataStoreApplicationKey },
            { "IsPostGameEditsEnabled", isPostGameEditsEnabled },
            { "IsPostGameEditsAllowedOnlyWithLicense", isPostGameEditsAllowedOnlyWithLicense },
            { "IsTrainingGameEnabled", isTrainingGameEnabled },
        };
}
