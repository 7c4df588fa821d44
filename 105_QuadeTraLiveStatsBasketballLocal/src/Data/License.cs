/*
 * Locally stored licence row keyed by LocalId rather than LicenseKey. It holds licence data,
 * personal and testing flags, and last-update and expiry times.
 */
using System;
using SQLite;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    class License
    {
        public string LicenseKey { get; set; }        
        public string Name { get; set; }
        public bool IsPersonal { get; set; }
        public bool IsTesting { get; set; }
        [PrimaryKey]
        public string LocalId { get; set; }
        public string LicenseData { get; set; }
        public DateTime LastTimeUpdatedUtc { get; set; }
        public DateTime ExpiresAt { get; set; }
        /// <summary>
        /// Nullable, so availability can be left unset.
        /// </summary>
        public bool? IsAvailable { get; set; }
    }
}
