/*
 * Keeps the app's local data in one SQLite database file: games, application settings, licenses,
 * print settings, TV feed settings and fixture publish status. Each data access takes the
 * instance's lock, opens a fresh connection, does its work and disposes the connection, so the
 * calls on one instance run one at a time. The first connection opened creates all six tables and
 * sets a flag, and later connections skip that step. SQLite exceptions are wrapped in
 * LocalStorageException with a message naming the item, and ModelTranslator converts between row
 * classes and the models that callers see.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Printing;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing;
    using QuadeTra.LiveStats.LocalStorage;
    

    using SqliteDb = SQLite.SQLiteConnection;

    public class Repository : ILocalRepository, ILocalGamesRepository, IApplicationSettingsRepository, ILicenseRepository, IPrintSettingsRepository, ITvFeedSettingsRepository, IFixturePublishStatusRepository
    {
        /// <summary>
        /// Database file path, passed to every new connection.
        /// </summary>
        private readonly string databaseName;
        /// <summary>
        /// Guards every connection. GetConnection is called only while this lock is held, which
        /// also keeps reads and writes of isInitialized serialized.
        /// </summary>
        private readonly object repositorySyncRoot = new object();
        /// <summary>
        /// Becomes true once all tables have been created; a connection opened after that skips
        /// table creation.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Opens nothing; the first data access creates the file's tables.
        /// </summary>
        public Repository(string databaseName)
        {
            this.databaseName = databaseName;
        }

        /// <summary>
        /// Looks up by primary key. A missing fixture gives null from Find, and Translate passes
        /// that null on to the caller.
        /// </summary>
        public LocalGame GetGame(string fixtureId)
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        return ModelTranslator.Translate(db.Find<Data.LocalGame>(fixtureId));
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error loading game info by fixture id {fixtureId}", ex);
            }
        }

        /// <summary>
        /// The rows are read into an array inside the using block, while the connection is still
        /// open; an empty table yields an empty array.
        /// </summary>
        public LocalGame[] GetAllGames()
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        return Array.ConvertAll(db.Table<Data.LocalGame>().ToArray(), ModelTranslator.Translate);
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException("Error loading games information", ex);
            }
        }

        /// <summary>
        /// InsertOrReplace overwrites any existing row with the same primary key, so storing a game
        /// twice updates it instead of failing.
        /// </summary>
        public void StoreGame(LocalGame game)
        {
            try
            {
                this.UsingLockedConnection(connection => connection.InsertOrReplace(ModelTranslator.Translate(game)));
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error storing game information. Fixture id {game.FixtureId}", ex);
            }
        }

        /// <summary>
        /// Finds the row first, so removing a fixture that was never stored is a silent no-op.
        /// </summary>
        void ILocalGamesRepository.RemoveGame(string fixtureId)
        {
            try
            {
                this.UsingLockedConnection(connection =>
                {
                    var gameItem = connection.Find<Data.LocalGame>(fixtureId);
                    if (gameItem != null)
                    {
                        connection.Delete(gameItem);
                    }
                });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error deleting fixtureId {fixtureId}", ex);
            }
        }

        /// <summary>
        /// The key is the enum member's name from ToString, so renaming an ApplicationSettingType
        /// member leaves its old stored value unreachable. A missing row returns defaultValue,
        /// which is an empty string unless the caller passes one.
        /// </summary>
        public string Get(ApplicationSettingType settingType, string defaultValue = "")
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        var settingItem = db.Find<Data.ApplicationSetting>(settingType.ToString());
                        return settingItem == null ? defaultValue : settingItem.Value;
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error setting {settingType}", ex);
            }
        }

        /// <summary>
        /// Upserts by setting name, so a later Store for the same setting replaces the earlier
        /// value.
        /// </summary>
        public void Store(ApplicationSettingType settingType, string value)
        {
            try
            {
                this.UsingLockedConnection(connection => connection.InsertOrReplace(new Data.ApplicationSetting { Key = settingType.ToString(), Value = value }));
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error storing setting {settingType}", ex);
            }
        }

        /// <summary>
        /// Every call stamps a new GUID as LocalId before the upsert, and the row is written with
        /// the same InsertOrReplace used elsewhere.
        /// </summary>
        public void AddLicense(License license)
        {
            try
            {
                this.UsingLockedConnection(connection =>
                {
                    var item = ModelTranslator.Translate(license);
                    item.LocalId = Guid.NewGuid().ToString();
                    connection.InsertOrReplace(item);
                });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error storing license with key [{license.LicenseKey}]", ex);
            }
        }

        /// <summary>
        /// Returns an array built from every license row; an empty table gives an empty sequence.
        /// </summary>
        IEnumerable<License> ILicenseRepository.GetAllLicenses()
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        return Array.ConvertAll(db.Table<Data.License>().ToArray(), ModelTranslator.Translate);
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException("Error getting licenses.", ex);
            }
        }

        /// <summary>
        /// Both lookups run on one connection under one lock. The first reads the ActiveLicenseKey
        /// setting, and the second loads the license whose LicenseKey equals that value. The result
        /// is null when no active key was ever set, and also when the key points at a license that
        /// no longer exists.
        /// </summary>
        public License GetActiveLicense()
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        var activeLicenseKey = db.Find<Data.ApplicationSetting>(ApplicationSettingType.ActiveLicenseKey.ToString());
                        if (activeLicenseKey == null)
                        {
                            return null;
                        }

                        return ModelTranslator.Translate(db.Find<Data.License>(l => l.LicenseKey == activeLicenseKey.Value));
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException("Error getting licenses.", ex);
            }
        }

        /// <summary>
        /// Find with a predicate returns the first matching row or null, so an unknown key gives
        /// null instead of an exception.
        /// </summary>
        License ILicenseRepository.GetLicense(string licenseKey)
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        return ModelTranslator.Translate(db.Find<Data.License>(l => l.LicenseKey == licenseKey));
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Could not get license with key [{licenseKey}]", ex);
            }
        }

        /// <summary>
        /// Writes only the license key into the settings table and does not check that such a
        /// license row exists; GetActiveLicense then returns null until a matching license is
        /// stored.
        /// </summary>
        public void SetActiveLicense(License license)
        {
            try
            {
                this.UsingLockedConnection(connection =>
                    connection.InsertOrReplace(new Data.ApplicationSetting()
                                                   {
                                                       Value = license.LicenseKey,
                                                       Key = ApplicationSettingType.ActiveLicenseKey.ToString()
                                                   }));
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error setting active license with key [{license.LicenseKey}]", ex);
            }
        }

        /// <summary>
        /// Creates the machine id lazily. Get returns an empty string when the setting is absent,
        /// so the first call generates a GUID and stores it, and later calls return that stored
        /// value.
        /// </summary>
        public string GetMachineId()
        {
            var id = this.Get(ApplicationSettingType.MachineId);
            if (!string.IsNullOrEmpty(id))
            {
                return id;
            }

            var newId = Guid.NewGuid().ToString();
            this.Store(ApplicationSettingType.MachineId, newId);
            return newId;
        }

        /// <summary>
        /// Returns the first row with IsPersonal set. If several rows are personal, this query does
        /// not decide which one comes back.
        /// </summary>
        public Licenses.License GetPersonalLicense()
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        return ModelTranslator.Translate(db.Find<Data.License>(l => l.IsPersonal));
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException("Could not get personal license", ex);
            }
        }

        /// <summary>
        /// The row is loaded, changed and saved under one lock. Because it is loaded first, Update
        /// writes it back under its existing primary key even when LicenseKey itself changes.
        /// </summary>
        public void EditLicense(string key, License data)
        {
            try
            {
                this.UsingLockedConnection(connection =>
                    {
                        var item = connection.Find<Data.License>(l => l.LicenseKey == key);
                        if (item == null)
                        {
                            // ArgumentException is not a SQLiteException, so it reaches the caller
                            // unwrapped instead of as LocalStorageException.
                            throw new ArgumentException("License with given key does not exist");
                        }

                        item.Name = data.Name;
                        item.IsTesting = data.IsTesting;
                        item.IsPersonal = data.IsPersonal;
                        item.LicenseKey = data.LicenseKey;
                        item.LicenseData = data.LicenseData;
                        // The timestamp is always set to now, and any LastTimeUpdatedUtc in data
                        // is ignored.
                        item.LastTimeUpdatedUtc = DateTime.UtcNow;
                        connection.Update(item);
                    });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Could not edit license [{key}]", ex);
            }
        }

        /// <summary>
        /// Deletes only the first row matching the key, and does not touch the ActiveLicenseKey
        /// setting, which may keep pointing at the deleted key.
        /// </summary>
        public void DeleteLicense(string key)
        {
            try
            {
                this.UsingLockedConnection(connection =>
                {
                    var item = connection.Find<Data.License>(l => l.LicenseKey == key);
                    if (item == null)
                    {
                        // An unknown key escapes as ArgumentException, unwrapped, just as in
                        // EditLicense.
                        throw new ArgumentException("License with given key does not exist");
                    }

                    connection.Delete(item);
                });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Could not delete license [{key}]", ex);
            }
        }

        /// <summary>
        /// The row class converts itself with ToDto; a fixture with no saved settings gives null.
        /// </summary>
        public DataContracts.Printing.FixturePrintAndReportSettings GetFixturePrintSettings(string fixtureId)
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        var item = db.Find<Data.FixturePrintSettings>(fixtureId);

                        return item?.ToDto();
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException("Error getting fixture print settings", ex);
            }
        }

        /// <summary>
        /// The row is built from the fixture id and settings by its constructor, and
        /// InsertOrReplace overwrites any earlier settings for the fixture.
        /// </summary>
        public void StoreFixturePrintSettings(string fixtureId, DataContracts.Printing.FixturePrintAndReportSettings settings)
        {
            try
            {
                this.UsingLockedConnection(
                    connection =>
                    connection.InsertOrReplace(new Data.FixturePrintSettings(fixtureId, settings)));
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException("Error storing fixture print settings", ex);
            }
        }

        /// <summary>
        /// Removing settings that were never stored does nothing.
        /// </summary>
        public void RemoveFixturePrintSettings(string fixtureId)
        {
            try
            {
                this.UsingLockedConnection(connection =>
                {
                    var item = connection.Find<Data.FixturePrintSettings>(fixtureId);
                    if (item != null)
                    {
                        connection.Delete(item);
                    }
                });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error removing print settings for fixture {fixtureId}", ex);
            }
        }

        /// <summary>
        /// Upserts the on/off flag and port together, so each call replaces both values for the
        /// fixture.
        /// </summary>
        void ITvFeedSettingsRepository.StoreTvFeedSettings(string fixtureId, bool isOn, int portNumber)
        {
            try
            {
                this.UsingLockedConnection(
                    connection =>
                    {
                        var item = new Data.FixtureTvFeedSettings(fixtureId, isOn, portNumber);
                        connection.InsertOrReplace(item);
                    });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error setting tv feed status for fixture {fixtureId}", ex);
            }
        }

        /// <summary>
        /// Builds the model directly from the row instead of through ModelTranslator; a fixture
        /// with no row gives null.
        /// </summary>
        FixtureTvFeedSettings ITvFeedSettingsRepository.GetTvFeedSettings(string fixtureId)
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        var item = db.Find<Data.FixtureTvFeedSettings>(fixtureId);
                        return item == null ? null : new FixtureTvFeedSettings(item.FixtureId, item.IsOn, item.PortNumber);
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error setting tv feed status for fixture {fixtureId}", ex);
            }
        }

        /// <summary>
        /// Takes the lock and connection inline instead of through UsingLockedConnection, with the
        /// same effect; the early return still disposes the connection through the using block.
        /// </summary>
        public void RemoveTvFeedSettings(string fixtureId)
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        var item = db.Find<Data.FixtureTvFeedSettings>(fixtureId);
                        if (item == null)
                        {
                            return;
                        }
                        db.Delete(item);
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error removing tv feed status for fixture {fixtureId}", ex);
            }
        }
        
        /// <summary>
        /// Converts every stored status row; an empty table gives an empty array.
        /// </summary>
        FixturePublishStatus[] IFixturePublishStatusRepository.GetAllFixturePublishStatuses()
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        return Array.ConvertAll(db.Table<Data.FixturePublishStatus>().ToArray(),
                            ModelTranslator.Translate);
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error loading Publish Status information for Fixture.", ex);
            }
        }

        /// <summary>
        /// The nullable return separates a fixture with no acknowledged message from one whose id
        /// is 0.
        /// </summary>
        int? IFixturePublishStatusRepository.GetLastAcknowledgedMessageId(string fixtureId)
        {
            try
            {
                lock (this.repositorySyncRoot)
                {
                    using (var db = this.GetConnection())
                    {
                        var item = db.Find<Data.FixturePublishStatus>(fixtureId);
                        return item?.LastAcknowlegedMessageId;
                    }
                }
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error loading Publish Status information for Fixture: {fixtureId}.", ex);
            }
        }

        void IFixturePublishStatusRepository.UpdateLastAcknowledgedMessageId(string fixtureId, int lastAcknowledgedMessageId)
        {
            // Delegates to the shared read-modify-write helper, passing the single field change as
            // a lambda.
            this.UpdateFixturePublishStatus(fixtureId, r => r.LastAcknowlegedMessageId = lastAcknowledgedMessageId);
        }

        /// <summary>
        /// The find, the change and the write all happen under one lock, so two updates on this
        /// instance cannot interleave. For example, with no row for F1, updating to 42 inserts
        /// FixtureId F1 with 42; a later update to 43 finds that row, sets 43 and replaces it.
        /// </summary>
        private void UpdateFixturePublishStatus(string fixtureId, Action<Data.FixturePublishStatus> updateValues)
        {
            try
            {
                this.UsingLockedConnection(
                connection =>
                    {
                        // A fixture seen for the first time gets a new row holding only its id
                        // before updateValues runs.
                        var record = connection.Find<Data.FixturePublishStatus>(fixtureId) ?? new Data.FixturePublishStatus() { FixtureId = fixtureId };

                        updateValues(record);
                        connection.InsertOrReplace(record);
                    });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error updating Publish Status for Fixture: {fixtureId}", ex);
            }
        }

        void IFixturePublishStatusRepository.RemoveFixturePublishStatus(string fixtureId)
        {
            try
            {
                // Deletes by primary key without loading the row first.
                this.UsingLockedConnection(connection => { connection.Delete<Data.FixturePublishStatus>(fixtureId); });
            }
            catch (SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error deleting fixtureId {fixtureId}", ex);
            }
        }
        /// <summary>
        /// Called on the first connection, before any query, so every row type has its table before
        /// it is used.
        /// </summary>
        private void InitializeConnection(SqliteDb connection)
        {
            connection.CreateTable<Data.ApplicationSetting>();
            connection.CreateTable<Data.LocalGame>();
            connection.CreateTable<Data.License>();
            connection.CreateTable<Data.FixturePrintSettings>();
            connection.CreateTable<Data.FixtureTvFeedSettings>();
            connection.CreateTable<Data.FixturePublishStatus>();
            // The flag is set only after all six CreateTable calls succeed, so a failure partway
            // leaves it false and the next connection tries again.
            this.isInitialized = true;
        }

        private SqliteDb GetConnection()
        {
            // In sqlite-net, the true argument makes DateTime values be stored as ticks. The
            // caller must already hold repositorySyncRoot and must dispose the returned
            // connection.
            var result = new SqliteDb(this.databaseName, true);
            if (!this.isInitialized)
            {
                this.InitializeConnection(result);
            }

            return result;
        }

        /// <summary>
        /// Runs the operation under the lock on a connection that is disposed afterwards, even when
        /// the operation throws; exceptions then reach the calling method's catch block.
        /// </summary>
        private void UsingLockedConnection(Action<SqliteDb> performDatabaseOperation)
        {
            lock (this.repositorySyncRoot)
            {
                using (var db = this.GetConnection())
                {
                    performDatabaseOperation(db);
                }
            }
        }
    }
}
