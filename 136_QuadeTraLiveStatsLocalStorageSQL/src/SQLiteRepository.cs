/*
 * Owns one SQLite connection for the local store and runs every database call on it under a single
 * lock. The constructor reads the config and opens the connection. On that first opening it
 * creates each table whose flag is enabled, then marks the repository initialised. Table-specific
 * repositories take this class and pass delegates to Perform, so their calls on the shared
 * connection never overlap. Disposing closes only the shared connection.
 */
using SQLite;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.LocalStorage.SQLite.ApplicationSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.LiveScoreboard;
using QuadeTra.LiveStats.LocalStorage.SQLite.LocalGames;
using QuadeTra.LiveStats.LocalStorage.SQLite.License;
using QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedLicense;
using QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.Officials;
using QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings;
using QuadeTra.LiveStats.LocalStorage.SQLite.Streaming;
using QuadeTra.LiveStats.LocalStorage.SQLite.Signatures;

namespace QuadeTra.LiveStats.LocalStorage.SQLite;

public sealed class SQLiteRepository: IDisposable
{
    private readonly SQLiteConfig _config;
    /// <summary>
    /// Set once table creation has run, so later GetConnection calls skip it.
    /// </summary>
    private bool _isInitialized;
    private readonly SQLiteConnection _connection;
    /// <summary>
    /// Guards the shared connection so only one Perform delegate uses it at a time.
    /// </summary>
    private readonly object _repositorySyncRoot = new();

    /// <summary>
    /// Options.Value is read before GetConnection because that method needs the config; the
    /// connection it returns becomes the one Perform hands out.
    /// </summary>
    public SQLiteRepository(IOptions<SQLiteConfig> options)
    {
        _config = options.Value;
        _connection = GetConnection();
    }

    /// <summary>
    /// Runs the delegate on the shared connection while holding the lock, so calls from different
    /// threads run one after another.
    /// </summary>
    public void Perform(Action<SQLiteConnection> performDatabaseOperation)
    {
        lock (_repositorySyncRoot)
        {
            performDatabaseOperation(_connection);
        }
    }

    public T Perform<T>(Func<SQLiteConnection, T> performDatabaseOperation)
    {
        lock (_repositorySyncRoot)
        {
            return performDatabaseOperation(_connection);
        }
    }
    /// <summary>
    /// Opens a new connection on each call. The caller owns any connection other than the one the
    /// constructor keeps, because Dispose does not close it.
    /// </summary>
    public SQLiteConnection GetConnection()
    {
        // A null or empty password passes no key, so the database opens without one.
        var keyDbTest = !string.IsNullOrEmpty(_config.DatabasePassword) ?
            _config.DatabasePassword : null;

        // The second argument tells sqlite-net to store DateTime values as ticks.
        var connection = new SQLiteConnection(new SQLiteConnectionString(_config.DatabaseName, true, keyDbTest));

        if (!_isInitialized)
        {
            InitializeConnection(connection);
        }
        return connection;
    }

    /// <summary>
    /// Each enabled flag issues a CreateTable call. In sqlite-net this creates the table only when
    /// it is missing, so reopening an existing database keeps its rows.
    /// </summary>
    private void InitializeConnection(SQLiteConnection connection)
    {
        if (_config.ApplicationSettingsEnabled)
        {
            connection.CreateTable<ApplicationSettingsEntry>();
        }

        if (_config.LocalGameEnabled)
        {
            connection.CreateTable<LocalGameEntry>();
        }

        if (_config.InVenueFeedLicenseEnabled)
        {
            connection.CreateTable<InVenueFeedLicenseEntry>();
        }

        if (_config.InVenueFeedSettingsEnabled)
        {
            connection.CreateTable<InVenueFeedSettingsEntry>();
        }

        if (_config.LicenseEnabled)
        {
            connection.CreateTable<LicenseEntry>();
        }

        if (_config.LiveScoreboardSettingsEnabled)
        {
            connection.CreateTable<LiveScoreboardSettingsEntry>();
        }

        if (_config.ReportsSettingsEnabled)
        {
            connection.CreateTable<ReportsSettingsEntry>();
        }

        if (_config.ReportSettingsEnabled)
        {
            connection.CreateTable<ReportsSettings.ReportSettingsEntry>();
        }

        if (_config.LiveStreamPublishStatusEnabled)
        {
            connection.CreateTable<LiveStreamPublishStatusEntry>();
        }

        if (_config.RemotePublisherPublishStatusEnabled)
        {
            connection.CreateTable<RemotePublisherPublishStatusEntry>();
        }

        if (_config.RemoteStorePublishStatusEnabled)
        {
            connection.CreateTable<RemoteStorePublishStatusEntry>();
        }

        if (_config.RefereeSignOffEnabled)
        {
            connection.CreateTable<RefereeSignOffEntry>();   
        }

        if (_config.ReportStorePublishStatusEnabled)
        {
            connection.CreateTable<ReportStorePublishStatusEntry>();   
        }

        if (_config.StreamingSettingsEnabled)
        {
            connection.CreateTable<StreamingSettingsEntry>();
        }
        
        if (_config.SignatureEnabled)
        {
            connection.CreateTable<SignatureEntry>();   
        }

        if (_config.DataPlatformSubscriberStatusEnabled)
        {
            connection.CreateTable<DataPlatformSubscriberStatusEntry>();
        }

        _isInitialized = true;
    }

    public void Dispose()
    {
        _connection.Dispose();
    }
}
