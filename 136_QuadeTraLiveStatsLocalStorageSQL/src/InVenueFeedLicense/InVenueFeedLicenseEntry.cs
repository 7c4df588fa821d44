using QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;
using SQLite;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedLicense
{
    /// <summary>
    /// License used to validate a connection to an authenticated in-venue feed.
    /// </summary>
    [global::SQLite.Table("InVenueFeedLicense")]
    public sealed class InVenueFeedLicenseEntry
    {
        /// <summary>
        /// The unique identifier for the client to which this license applies
        /// </summary>
        [global::SQLite.PrimaryKey]
        public string Id { get; set; }

        /// <summary>
        /// The hash of the private key corresponding to the client
        /// </summary>
        public string KeyHash { get; set; }

        /// <summary>
        /// The data levels granted to the client
        /// </summary>
        public string AccessLevels { get; set; }

        /// <summary>
        /// The hash of the other fields of the row
        /// </summary>
        public string RowHash { get; set; }

        /// <summary>
        /// Translates the given model instance into an entry instance
        /// </summary>
        public static InVenueFeedLicenseEntry Translate(QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense.InVenueFeedLicense model)
        {
            if (model == null)
            {
                return null;
            }

            // Access levels are flattened to one comma-separated column, for example levels 1, 2
            // and 5 are stored as "1,2,5".
            return new InVenueFeedLicenseEntry
            {
                Id = model.ClientId,
                KeyHash = model.KeyHash,
                AccessLevels = string.Join(",", model.AccessLevels),
                RowHash = model.RowHash
            };
        }

        /// <summary>
        /// Translates the given entry instance into a model instance
        /// </summary>
        public static QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense.InVenueFeedLicense Translate(InVenueFeedLicenseEntry entry)
        {
            if (entry == null)
            {
                return null;
            }

            // Reading back reverses the join: "1,2,5" becomes [1, 2, 5]. The stored string must be
            // non-null and hold only integers, since an empty or malformed value makes int.Parse
            // throw, and that is not a SQLiteException so callers do not see it as a storage
            // error.
            return new QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense.InVenueFeedLicense
            {
                ClientId = entry.Id,
                KeyHash = entry.KeyHash,
                AccessLevels = entry.AccessLevels.Split(',').Select(int.Parse).ToArray(),
                RowHash = entry.RowHash
            };
        }
    }
}
