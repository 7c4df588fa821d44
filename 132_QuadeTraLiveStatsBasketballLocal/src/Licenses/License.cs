/*
 * Carries a stored license's key, name, flags, data and update and expiry times.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Licenses
{
    public class License
    {
        public string LicenseKey { get; set; }
        public string Name { get; set; }
        public bool IsPersonal { get; set; }
        public bool IsTesting { get; set; }
        public string LicenseData { get; set; }
        public DateTime LastTimeUpdatedUtc { get; set; }
        public DateTime ExpiresAt { get; set; }
        /// <summary>
        /// Nullable, so an unknown availability stays distinct from true and false.
        /// </summary>
        public bool? IsAvailable { get; set; }
    }
}
