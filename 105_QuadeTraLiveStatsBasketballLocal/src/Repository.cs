/*
 * Keeps the application's local basketball data in one SQLite database through sqlite-net: games,
 * application settings, licenses, in-venue feed access records, and per-fixture print, feed,
 * report, publish and live scoreboard settings. Each public operation takes one lock shared by the
 * whole instance, opens a new connection, does its work and disposes the connection before
 * releasing the lock. The first connection opened by an instance creates any missing tables and
 * drops a legacy table, and later connections skip that step. Rows are turned into domain models
 * and back through ModelTranslator or the row types' own constructors and ToDto, and
 * SQLiteException is rethrown as LocalStorageException with the original exception as its inner
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using QuadeTra.LiveStats.Basketball.LocalStorage.Exceptions;
using QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed;
using QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.LocalStorage.Printing;
using QuadeTra.LiveStats.Basketball.LocalStorage.Publishing;
using QuadeTra.LiveStats.Basketball.LocalStorage.Reporting;
using QuadeTra.LiveStats.Basketball.LocalStorage.LiveScoreboard;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite
{
    /// <summary>
    /// One object serves a dozen repository interfaces over a single database file, so every
    /// interface shares the same lock and the same one-time table setup. Several members are
    /// explicit interface implementations and can only be called through their interface.
    /// </summary>
    public class Repository :
        ILocalRepository,
        ILocalGamesRepository,
        IApplicationSettingsRepository,
        ILicenseRepository,
        IPrintSettingsRepository,
        IInVenueFeedSettingsRepository,
        IFixturePublishStatusRepository,
        IReportingConfigurationRepository,
        IInVenueFeedAccessRepository,
        IInVenueFeedAccessReadRepository,
        IInVenueFeedAccessWriteRepository,
        ILiveScoreboardRepository
    {
        /// <summary>
        /// Path passed to every SQLiteConnection this instance opens.
        /// </summary>
        private readonly string _databaseName;
        /// <summary>
        /// Set once table setup has finished. It is read and written only inside GetConnection, and
        /// every caller reaches GetConnection while holding _repositorySyncRoot, so two threads
        /// cannot run the setup at the same time on one instance.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Serializes all database access for this instance. It is per instance, so two Repository
        /// objects on the same file do not block each other.
        /// </summary>
        private readonly object _repositorySyncRoot = new object();

        public Repository(string databaseName)
        {
            _databaseName = databaseName;
        }


        #region ILocalGamesRepository implementation

        /// <summary>
        /// Looks up one game row by its primary key and hands the result, which sqlite-net returns
        /// as null when no row matches, straight to ModelTranslator.
        /// </summary>
        public LocalGame GetGame(string fixtureId)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        return ModelTranslator.Translate(
                            connection.Find<Sqlite.Data.LocalGame>(fixtureId));
                        
                    }
                }
            }
            catch (SQLiteException exception)
            {
                // Only SQLite failures are wrapped; any other exception, including one thrown by
                // the translator, propagates unchanged.
                throw new LocalStorageException($"Error loading game info by fixture id {fixtureId}", exception);
            }
        }

        public LocalGame[] GetAllGames()
        {
            // A predicate that is always true returns every stored game, whether archived or not.
            return GetGames(x => true);
        }

        public LocalGame[] GetNonArchivedGames()
        {
            // Archived state is defined only by ArchivedTime having a value, so these two filters
            // split the table with no overlap.
            return GetGames(x => !x.ArchivedTime.HasValue);
        }

        public LocalGame[] GetArchivedGames()
        {
            return GetGames(x => x.ArchivedTime.HasValue);
        }

        /// <summary>
        /// Shared reader for the three game lists. The predicate is a plain Func rather than an
        /// expression, so Where binds to LINQ to Objects: every row is read from the table and
        /// filtering happens in memory.
        /// </summary>
        private LocalGame[] GetGames(Func<Sqlite.Data.LocalGame, bool> predicate)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        // The first ToArray reads all rows while the connection is still open. The
                        // final ToArray builds the translated models before the using block
                        // disposes the connection, so nothing enumerates later against a closed
                        // connection.
                        return connection
                            .Table<Sqlite.Data.LocalGame>()
                            .Where(predicate)
                            .ToArray()
                            .Select(ModelTranslator.Translate)
                            .ToArray();
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error loading games information", exception);
            }
        }
        /// <summary>
        /// InsertOrReplace makes this an upsert keyed on the row's primary key, so storing a game
        /// whose fixture already exists overwrites the whole row, including its ArchivedTime.
        /// </summary>
        public void StoreGame(LocalGame game)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    connection.InsertOrReplace(ModelTranslator.Translate(game));
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error storing game information. Fixture id " + game.FixtureId, exception);
            }
        }

        /// <summary>
        /// Deleting a fixture that has no row does nothing, because Delete runs only when Find
        /// returned a row.
        /// </summary>
        void ILocalGamesRepository.RemoveGame(string fixtureId)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var game = connection.Find<Sqlite.Data.LocalGame>(fixtureId);

                    if (game != null)
                    {
                        connection.Delete(game);
                    }
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error deleting fixtureId " + fixtureId, exception);
            }
        }

        /// <summary>
        /// Loads the row, stamps the current UTC time and writes the whole row back. Archiving an
        /// already archived game replaces its earlier archive time.
        /// </summary>
        void ILocalGamesRepository.ArchiveGame(string fixtureId)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    // Find by primary key returns null when the fixture has no row.
                    var game = connection.Find<Sqlite.Data.LocalGame>(fixtureId);
                    game.ArchivedTime = DateTime.UtcNow;
                    connection.InsertOrReplace(game);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error archiving fixtureId " + fixtureId, exception);
            }
        }

        /// <summary>
        /// Clearing ArchivedTime is all it takes to move the game back into GetNonArchivedGames.
        /// </summary>
        void ILocalGamesRepository.RestoreGameFromArchive(string fixtureId)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var game = connection.Find<Sqlite.Data.LocalGame>(fixtureId);
                    game.ArchivedTime = null;
                    connection.InsertOrReplace(game);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error restoring from archive fixtureId " + fixtureId, exception);
            }
        }


        #endregion

        #region IApplicationSettingsRepository implementation

        /// <summary>
        /// Settings are keyed by the enum member's name as text. For example, MachineId is stored
        /// under the key "MachineId", so renaming an enum member orphans its stored value.
        /// </summary>
        public string Get(ApplicationSettingType settingType, string defaultValue = "")
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        var setting = connection.Find<Sqlite.Data.ApplicationSetting>(settingType.ToString());

                        // A missing row yields the caller's default, while a stored row returns
                        // its Value as is.
                        return setting == null
                            ? defaultValue
                            : setting.Value;
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error setting {settingType}", exception);
            }
        }

        /// <summary>
        /// Unlike the other removals in this class, a missing setting is an error here. The
        /// ArgumentException is not a SQLiteException, so it reaches the caller unwrapped.
        /// </summary>
        public void Delete(ApplicationSettingType settingType)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        // Uses a predicate lookup on Key rather than a primary-key Find, matching
                        // the same text key that Store writes.
                        var setting = connection.Find<Sqlite.Data.ApplicationSetting>(s => s.Key == settingType.ToString());

                        if (setting == null)
                        {
                            throw new ArgumentException("Setting with given key does not exist");
                        }

                        connection.Delete(setting);
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error deleting {settingType}", exception);
            }
        }

        /// <summary>
        /// Upserts on Key, so storing an existing setting replaces its value and a new setting type
        /// gets a new row.
        /// </summary>
        public void Store(ApplicationSettingType settingType, string value)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var setting = new Sqlite.Data.ApplicationSetting
                    {
                        Key = settingType.ToString(),
                        Value = value
                    };

                    connection.InsertOrReplace(setting);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error storing setting {settingType}", exception);
            }
        }

        #endregion

        #region IInVenueFeedAccessRepository implementation

        /// <summary>
        /// In-venue feed access is looked up by the Guid's default string form, which must match
        /// the text that Translate writes into ClientId when the access is stored.
        /// </summary>
        public InVenueFeedAccess Get(Guid id)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        var idString = id.ToString();

                        // Predicate Find returns the first matching row or null.
                        var statement = connection.Find<Sqlite.Data.InVenueFeedLicence>(a => a.ClientId == idString);
                        return ModelTranslator.Translate(statement);
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error loading In Venue Feed access level for id: {id}.", exception);
            }
        }

        /// <summary>
        /// All entries are written under one lock and one connection but without a transaction, so
        /// a SQLite failure partway through leaves the earlier entries stored. Entries with the
        /// same key overwrite one another, and the last one wins.
        /// </summary>
        public void Store(InVenueFeedAccess[] accesses)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    foreach (var access in accesses)
                    {
                        connection.InsertOrReplace(ModelTranslator.Translate(access));
                    }
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error when storing in venue feed accesses", exception);
            }
        }

        /// <summary>
        /// Removes every access row. Only the in-venue feed access table is affected, not the other
        /// tables.
        /// </summary>
        public void Clear()
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    connection.DeleteAll<Sqlite.Data.InVenueFeedLicence>();
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error when clearing in venue feed accesses", exception);
            }
        }

        #endregion

        #region ILicenseRepository implementation

        /// <summary>
        /// A new LocalId is generated on every call before the upsert, so the row is never matched
        /// to an existing one by the incoming LocalId.
        /// </summary>
        public void AddLicense(License license)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var statement = ModelTranslator.Translate(license);
                    statement.LocalId = Guid.NewGuid().ToString();
                    connection.InsertOrReplace(statement);
                });
            }
            catch (SQLiteException exception)
            {
                // The message includes the license key to identify which license failed.
                throw new LocalStorageException($"Error storing license with key [{license.LicenseKey}]", exception);
            }
        }

        /// <summary>
        /// Reads all license rows into memory, translates them and returns an array that is fully
        /// built before the connection closes.
        /// </summary>
        IEnumerable<License> ILicenseRepository.GetAllLicenses()
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        return connection.Table<Sqlite.Data.License>()
                            .ToArray()
                            .Select(ModelTranslator.Translate)
                            .ToArray();
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error getting licenses.", exception);
            }
        }

        /// <summary>
        /// Two-step lookup done on one connection: the ActiveLicenseKey setting is read directly
        /// rather than through Get, then the license with that key is found.
        /// </summary>
        public License GetActiveLicense()
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        var activeLicenseKey =
                            connection.Find<Sqlite.Data.ApplicationSetting>(ApplicationSettingType.ActiveLicenseKey
                                .ToString());

                        // With no active key stored the method returns null without querying the
                        // license table.
                        if (activeLicenseKey == null)
                        {
                            return null;
                        }

                        // If the key is stored but no license has it, the null from Find is passed
                        // to the translator.
                        return ModelTranslator.Translate(
                            connection.Find<Sqlite.Data.License>(l => l.LicenseKey == activeLicenseKey.Value));
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error getting licenses.", exception);
            }
        }

        /// <summary>
        /// Matches on LicenseKey, not on LocalId.
        /// </summary>
        License ILicenseRepository.GetLicense(string licenseKey)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        return
                            ModelTranslator.Translate(
                                connection.Find<Sqlite.Data.License>(l => l.LicenseKey == licenseKey));
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Could not get license with key [{licenseKey}]", exception);
            }
        }

        /// <summary>
        /// Only records the key as the ActiveLicenseKey setting, replacing any earlier one, and
        /// does not check that a license with that key is stored. GetActiveLicense resolves the key
        /// later.
        /// </summary>
        public void SetActiveLicense(License license)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    connection.InsertOrReplace(new Sqlite.Data.ApplicationSetting
                    {
                        Value = license.LicenseKey,
                        Key = ApplicationSettingType.ActiveLicenseKey.ToString()
                    });
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error setting active license with key [{license.LicenseKey}]",
                    exception);
            }
        }

        /// <summary>
        /// Returns a stable per-installation id. On the first call it generates a Guid and persists
        /// it, so later calls return the same value. A stored null or empty value counts as absent
        /// and is regenerated.
        /// </summary>
        public string GetMachineId()
        {
            // Get and Store each take the lock separately, so the lookup and the store are two
            // separate locked operations.
            var storedMachineId = Get(ApplicationSettingType.MachineId);

            if (!string.IsNullOrEmpty(storedMachineId))
            {
                return storedMachineId;
            }

            var machineId = Guid.NewGuid().ToString();

            Store(ApplicationSettingType.MachineId, machineId);

            return machineId;
        }

        /// <summary>
        /// Returns the first license flagged IsPersonal. If several are flagged, which one is
        /// returned is up to SQLite's row order.
        /// </summary>
        public License GetPersonalLicense()
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        return
                            ModelTranslator.Translate(
                                connection.Find<Sqlite.Data.License>(l => l.IsPersonal));
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Could not get personal license.", exception);
            }
        }

        /// <summary>
        /// Copies the editable fields from data onto the row found by the old key, then writes it
        /// back with Update on its primary key. The LicenseKey itself can change here, so callers
        /// must look the license up by the new key afterward.
        /// </summary>
        public void EditLicense(string key, License data)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var license = connection.Find<Sqlite.Data.License>(l => l.LicenseKey == key);

                    if (license == null)
                    {
                        // Thrown inside the locked lambda; the lock and the connection are still
                        // released as the exception leaves, and it is not wrapped.
                        throw new ArgumentException("License with given key does not exist");
                    }

                    license.Name = data.Name;
                    license.IsTesting = data.IsTesting;
                    license.IsPersonal = data.IsPersonal;
                    license.LicenseKey = data.LicenseKey;
                    license.LicenseData = data.LicenseData;
                    license.LastTimeUpdatedUtc = DateTime.UtcNow;
                    license.IsAvailable = data.IsAvailable;

                    // IsPersonal was already overwritten from data above, so the new flag decides
                    // this step. For example, an edit with IsPersonal true keeps the stored
                    // ExpiresAt even if data carries a different one, while an edit with
                    // IsPersonal false takes data.ExpiresAt.
                    if (!license.IsPersonal)
                    {
                        license.ExpiresAt = data.ExpiresAt;
                    }

                    connection.Update(license);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Could not edit license [{key}]", exception);
            }
        }

        /// <summary>
        /// Removal is strict: an unknown key raises ArgumentException instead of being ignored.
        /// </summary>
        public void DeleteLicense(string key)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var license = connection.Find<Sqlite.Data.License>(licence => licence.LicenseKey == key);

                    if (license == null)
                    {
                        throw new ArgumentException("License with given key does not exist");
                    }

                    connection.Delete(license);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Could not delete license [{key}]", exception);
            }
        }

        #endregion

        #region ILiveScoreboardRepository implementation

        /// <summary>
        /// Overload of Get chosen by a string argument, keyed by fixture id, which is the primary
        /// key of the scoreboard settings row.
        /// </summary>
        public LiveScoreboardSettings Get(string fixtureId)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        return ModelTranslator.Translate(
                            connection.Find<Sqlite.Data.LiveScoreboardSettings>(fixtureId));
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error getting live scoreboard settings.", exception);
            }
        }

        /// <summary>
        /// Upsert, so each fixture keeps one settings row and storing again replaces it.
        /// </summary>
        public void Store(LiveScoreboardSettings settings)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    connection.InsertOrReplace(ModelTranslator.Translate(settings));
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error storing live scoreboard settings.", exception);
            }
        }

        #endregion

        #region IPrintSettingsRepository implementation

        /// <summary>
        /// Returns null when the fixture has no stored print settings, because the null-conditional
        /// operator skips ToDto.
        /// </summary>
        public FixturePrintAndReportSettings GetFixturePrintSettings(string fixtureId)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        return connection
                            .Find<Data.FixturePrintSettings>(fixtureId)?
                            .ToDto();
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error getting fixture print settings", exception);
            }
        }

        /// <summary>
        /// The row type's constructor pairs the settings with the fixture id, and InsertOrReplace
        /// overwrites any earlier settings for that fixture.
        /// </summary>
        public void StoreFixturePrintSettings(string fixtureId, FixturePrintAndReportSettings settings)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var fixturePrintSettings = new Data.FixturePrintSettings(fixtureId, settings);
                    connection.InsertOrReplace(fixturePrintSettings);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error storing fixture print settings", exception);
            }
        }

        /// <summary>
        /// Removing settings for a fixture that has none does nothing and raises no error.
        /// </summary>
        public void RemoveFixturePrintSettings(string fixtureId)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var existing = connection.Find<Data.FixturePrintSettings>(fixtureId);

                    if (existing != null)
                    {
                        connection.Delete(existing);
                    }
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error removing print settings for fixture {fixtureId}", exception);
            }
        }

        #endregion

        #region IInVenueFeedSettingsRepository implementation

        /// <summary>
        /// The port number and on/off flag are stored together per fixture, and a later call
        /// replaces both values.
        /// </summary>
        void IInVenueFeedSettingsRepository.StoreInVenueFeedSettings(string fixtureId,
            bool isOn, int portNumber)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var statement = new Data.FixtureTvFeedSettings(fixtureId, isOn, portNumber);
                    connection.InsertOrReplace(statement);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error setting tv feed status for fixture {fixtureId}", exception);
            }
        }

        /// <summary>
        /// Converts the stored row into a FixtureInVenueFeedSettings, or returns null when the
        /// fixture has none.
        /// </summary>
        FixtureInVenueFeedSettings IInVenueFeedSettingsRepository.GetInVenueFeedSettings(string fixtureId)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        var statement = connection.Find<Data.FixtureTvFeedSettings>(fixtureId);
                        return statement == null
                            ? null
                            : new FixtureInVenueFeedSettings(statement.FixtureId, statement.IsOn, statement.PortNumber);
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error setting tv feed status for fixture {fixtureId}", exception);
            }
        }

        /// <summary>
        /// Same locking and disposal as UsingLockedConnection, written inline so the early return
        /// simply leaves the using and lock blocks.
        /// </summary>
        public void RemoveInVenueFeedSettings(string fixtureId)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        var existing = connection.Find<Data.FixtureTvFeedSettings>(fixtureId);

                        if (existing == null)
                        {
                            return;
                        }

                        connection.Delete(existing);
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error removing tv feed status for fixture {fixtureId}", exception);
            }
        }

        #endregion

        #region IFixturePublishStatusRepository

        /// <summary>
        /// Returns one translated entry for each publish status row, across all fixtures.
        /// </summary>
        FixturePublishStatus[] IFixturePublishStatusRepository.GetAllFixturePublishStatuses()
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        return connection.Table<Data.FixturePublishStatus>()
                            .ToArray()
                            .Select(ModelTranslator.Translate)
                            .ToArray();
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error loading Publish Status information for Fixture.", exception);
            }
        }

        /// <summary>
        /// Returns null both when the fixture has no publish status row and when the row holds no
        /// acknowledged id.
        /// </summary>
        int? IFixturePublishStatusRepository.GetLastAcknowledgedMessageId(string fixtureId)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    using (var connection = GetConnection())
                    {
                        var fixturePublishStatus = connection.Find<Data.FixturePublishStatus>(fixtureId);
                        // The property name LastAcknowlegedMessageId is spelled this way on the
                        // row type and must be used as is.
                        return fixturePublishStatus?.LastAcknowlegedMessageId;
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error loading Publish Status information for Fixture: " + fixtureId + ".", exception);
            }
        }

        #endregion

        #region IFixturePublishStatusWriteReport

        /// <summary>
        /// Delegates to the shared read-modify-write helper, so the first acknowledgement for a
        /// fixture creates its row.
        /// </summary>
        void IFixturePublishStatusRepository.UpdateLastAcknowledgedMessageId(string fixtureId, int lastAcknowledgedMessageId)
        {
            UpdateFixturePublishStatus(fixtureId, record => record.LastAcknowlegedMessageId = lastAcknowledgedMessageId);
        }

        #endregion

        #region IReportConfigurationRepositoy

        /// <summary>
        /// Report settings are stored one row per fixture and report type, keyed by a value built
        /// from both. The same ConstructKey call must be used here and by the row constructor for
        /// lookups to match.
        /// </summary>
        public string GetFixtureReportingSettings(string fixtureId, ReportType reportType)
        {
            try
            {
                lock (_repositorySyncRoot)
                {
                    // The key is built before the connection opens; it does not touch the
                    // database.
                    var guid = Data.FixtureReportSettings.ConstructKey(fixtureId, reportType);
                    using (var connection = GetConnection())
                    {
                        // Returns the stored JSON text as it is, or null when no row exists for
                        // that fixture and report type.
                        return connection
                            .Find<Data.FixtureReportSettings>(s => s.Key == guid)?
                            .SettingsJson;
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error loading Publish Status information for Fixture: " + fixtureId + ".", exception);
            }
        }

        /// <summary>
        /// Upsert on the combined key, so storing again for the same fixture and report type
        /// replaces the earlier JSON, while other report types of that fixture are untouched.
        /// </summary>
        public void StoreFixtureReportingSettings(string fixtureId, ReportType reportType, string config)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var settings = new Data.FixtureReportSettings(fixtureId, reportType, config);
                    connection.InsertOrReplace(settings);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException($"Error setting report configuration for fixture {fixtureId} report type " + reportType.ToString(), exception);
            }
        }

        #endregion

        /// <summary>
        /// Read-modify-write done under one lock: fetch the fixture's row or start a new one with
        /// only FixtureId set, let the caller change fields, then upsert. For example, calling
        /// UpdateLastAcknowledgedMessageId("F1", 7) with no row present stores a row with FixtureId
        /// F1 and 7 as the acknowledged id.
        /// </summary>
        private void UpdateFixturePublishStatus(string fixtureId, Action<Data.FixturePublishStatus> updateValues)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    var record = connection.Find<Data.FixturePublishStatus>(fixtureId);
                    if (record == null)
                    {
                        record = new Data.FixturePublishStatus
                        {
                            FixtureId = fixtureId
                        };
                    }
                    // The caller's action runs while the lock is held, so it must not call back
                    // into this repository from another thread and wait on it.
                    updateValues(record);
                    connection.InsertOrReplace(record);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error updating Publish Status for Fixture: " + fixtureId, exception);
            }
        }

        /// <summary>
        /// Deletes by primary key; sqlite-net's Delete by key removes nothing when the fixture has
        /// no row.
        /// </summary>
        void IFixturePublishStatusRepository.RemoveFixturePublishStatus(string fixtureId)
        {
            try
            {
                UsingLockedConnection(connection =>
                {
                    connection.Delete<Data.FixturePublishStatus>(fixtureId);
                });
            }
            catch (SQLiteException exception)
            {
                throw new LocalStorageException("Error deleting fixtureId " + fixtureId, exception);
            }
        }

        #region ILocalRepository implementation

        /// <summary>
        /// sqlite-net's CreateTable creates a table that is missing and adds new mapped columns to
        /// an existing one, so this runs safely against an existing database. The flag is set only
        /// after every step succeeds, so a failure here makes the next connection try the setup
        /// again.
        /// </summary>
        private void InitializeConnection(SQLiteConnection connection)
        {
            connection.CreateTable<Sqlite.Data.ApplicationSetting>();
            connection.CreateTable<Data.LocalGame>();
            connection.CreateTable<Sqlite.Data.License>();
            connection.CreateTable<Data.FixturePrintSettings>();
            connection.CreateTable<Data.FixtureTvFeedSettings>();
            connection.CreateTable<Data.FixturePublishStatus>();
            connection.CreateTable<Data.FixtureReportSettings>();
            // The legacy table is dropped before the in-venue feed licence table is created.
            DropLegacyInVenueAccessTable(connection);
            connection.CreateTable<Sqlite.Data.InVenueFeedLicence>();
            connection.CreateTable<Sqlite.Data.LiveScoreboardSettings>();

            _isInitialized = true;
        }

        private SQLiteConnection GetConnection()
        {
            // The second argument is sqlite-net's storeDateTimeAsTicks flag, so DateTime columns
            // such as ArchivedTime and LastTimeUpdatedUtc are stored as ticks. Changing it would
            // make existing stored dates read back wrongly.
            var connection = new SQLiteConnection(_databaseName, true);

            // Table setup runs on the first connection opened by this instance, and every later
            // connection skips it.
            if (!_isInitialized)
            {
                InitializeConnection(connection);
            }

            return connection;
        }

        /// <summary>
        /// Runs as raw SQL with IF EXISTS, so it is a no-op once the table is gone.
        /// </summary>
        private static void DropLegacyInVenueAccessTable(SQLiteConnection connection)
        {
            connection.Execute("DROP TABLE IF EXISTS INVENUEFEEDACCESS");
        }

        /// <summary>
        /// Common wrapper for writes and multi-step operations. It holds the instance lock for the
        /// whole delegate and disposes the connection afterward, even when the delegate throws.
        /// </summary>
        private void UsingLockedConnection(Action<SQLiteConnection> performDatabaseOperation)
        {
            lock (_repositorySyncRoot)
            {
                using (var connection = GetConnection())
                {
                    performDatabaseOperation(connection);
                }
            }
        }

        #endregion
    }
}
