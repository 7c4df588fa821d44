/*
 * A stored licence: key, name, personal and testing flags, a data string, and the UTC time it was
 * last updated.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses
{
    public class License
    {
        public string LicenseKey { get; set; }

        public string Name { get; set; }

        public bool IsPersonal { get; set; }

        public bool IsTesting { get; set; }

        public string LicenseData { get; set; }

        public DateTime LastTimeUpdatedUtc { get; set; }
    }
}
