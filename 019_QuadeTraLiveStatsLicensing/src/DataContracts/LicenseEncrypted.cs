using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    /// <summary>
    /// Licence as the service returns it: the payload is still encrypted and comes with its
    /// signature.
    /// </summary>
    [DataContract]
    public class LicenseEncrypted
    {
        /// <summary>
        /// Encrypted license data property informs about feature set available for the LiveStats system.
        /// </summary>
        [DataMember(Name = "licenseData")]
        public string LicenseData { get; set; }

        /// <summary>
        /// License signature property is used for authorization while downloading the link.
        /// </summary>
        [DataMember(Name = "licenseSignature")]
        public string LicenseSignature { get; set; }
    }
}
