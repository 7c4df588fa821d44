/*
 * Snapshot pairing stored license text with its parsed license and match list;
 * ActiveLicenseProvider reuses it while that text is unchanged.
 */
#nullable enable
namespace QuadeTra.LiveStats.Licensing.Models
{
    internal sealed class LicenseCache
    {
        public string EncryptedJson { get; }

        public License License { get; }

        public IReadOnlyCollection<Match> Matches { get; }

        public LicenseCache(string encryptedJson, License license, IReadOnlyCollection<Match> matches)
        {
            EncryptedJson = encryptedJson;
            License = license;
            Matches = matches;
        }
    }
}
