/*
 * Encrypted license payload from the service; LicenseData is the Base64 ciphertext handed to the
 * decryptor.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels
{
    [DataContract]
    internal class LicenseEncrypted
    {
        [DataMember(Name = "licenseData")]
        public string LicenseData { get; set; }

        [DataMember(Name = "licenseSignature")]
        public string LicenseSignature { get; set; }
    }
}
