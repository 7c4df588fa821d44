/*
 * One in-venue feed licence row per client id, holding key hash, access levels and row hash.
 */
using SQLite;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    class InVenueFeedLicence
    {
        [PrimaryKey]
        public string ClientId { get; set; }
        public string KeyHash { get; set; }
        public string AccessLevels { get; set; }
        public string RowHash { get; set; }
    }
}
