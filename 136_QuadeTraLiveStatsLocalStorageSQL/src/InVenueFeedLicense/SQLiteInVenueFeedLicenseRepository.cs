/*
 * Persists in-venue feed licenses in the SQLite InVenueFeedLicense table, one row per client id,
 * by passing lambdas to the shared SQLiteRepository's Perform and converting rows with
 * InVenueFeedLicenseEntry.Translate. SQLite errors from every operation are rethrown as
 * LocalStorageException, with the original kept as the inner exception.
 */
using QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedLicense
{
    /// <summary>
    /// Manages storage of InVenueFeedLicense objects in a SQLite database
    /// </summary>
    public sealed class SQLiteInVenueFeedLicenseRepository : IInVenueFeedLicenseRepository
    {
        private readonly SQLiteRepository _repository;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public SQLiteInVenueFeedLicenseRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Gets the license for the client with the given identifier.
        /// </summary>
        public QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense.InVenueFeedLicense Get(string id)
        {
            // Only SQLiteException is wrapped, so a stored AccessLevels value that is not
            // comma-separated integers surfaces as the FormatException from int.Parse during
            // translation.
            try
            {
                // Find looks up by primary key, the client id, and yields null when no row exists;
                // Translate passes that null through, so an unknown id returns null.
                return InVenueFeedLicenseEntry.Translate(_repository.Perform(connection =>
                {
                    return connection.Find<InVenueFeedLicenseEntry>(id);
                }));
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when loading in-venue feed license for id {id}.", ex);
            }
        }

        /// <summary>
        /// Store the given license.
        /// </summary>
        public void Store(QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense.InVenueFeedLicense inVenueFeedLicense)
        {
            try
            {
                // InsertOrReplace keys on Id, so a license for an existing client id overwrites
                // that row.
                _repository.Perform(connection => connection.InsertOrReplace(InVenueFeedLicenseEntry.Translate(inVenueFeedLicense)));
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when storing in-venue feed license for id {inVenueFeedLicense.ClientId}.", ex);
            }
        }

        /// <summary>
        /// Deletes all stored licenses.
        /// </summary>
        public void DeleteAll()
        {
            try
            {
                // Removes every license row, whatever the client.
                _repository.Perform(connection => connection.DeleteAll<InVenueFeedLicenseEntry>());
            }
            catch (global::SQLite.SQLiteException ex)
            {
                throw new LocalStorageException($"Error occurred when deleting in-venue feed licenses.", ex);
            }
        }
    }
}
