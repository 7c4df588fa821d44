/*
 * License model handed to callers: a personal flag, code, names, expiry and generation dates,
 * granted options and covered matches. Both arrays default to empty, but as required members they
 * must still be set by object initializers.
 */
#nullable enable
namespace QuadeTra.LiveStats.Licensing.Models
{
    public sealed class License
    {
        public required bool IsPersonal { get; set; }

        public bool? IsAvailable { get; set; }

        public required string LicenseCode { get; set; }

        public required string Name { get; set; }

        public required string Product { get; set; }

        public required string Sport { get; set; }

        public required DateTime ExpiryDate { get; set; }

        public required DateTime GenerationDate { get; set; }

        public required LicenseOption[] LicenseOptions { get; set; } = Array.Empty<LicenseOption>();

        public required Match[] Matches { get; set; } = Array.Empty<Match>();
    }
}
