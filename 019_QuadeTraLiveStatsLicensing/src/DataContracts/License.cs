using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    /// <summary>
    /// Full licence payload after decryption, adding the feature options and active flag to the
    /// shared fields.
    /// </summary>
    [DataContract]
    public sealed class License : LicenseBase
    {
        /// <summary>
        /// Value <c>True</c> if link is available for personal use else false if it's intended for enterprises and business.
        /// </summary>
        [DataMember(Name = "isPersonal")]
        public bool IsPersonal { get; set; }

        /// <summary>
        /// List of licence options that outlines rights to enable certain features of the WebStats.
        /// </summary>
        [DataMember(Name = "licenseOptions")]
        public LicenseOption[] LicenseOptions { get; set; }

        /// <summary>
        /// Value listing if license is valid to be used <c>True</c> else <c>False</c> if used is blocked.
        /// </summary>
        [DataMember(Name = "isActive")]
        public bool? IsAvailable { get; set; }
    }
}
