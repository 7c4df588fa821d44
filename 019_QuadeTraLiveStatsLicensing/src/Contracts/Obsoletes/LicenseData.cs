/*
 * Complete obsolete license payload: the LicenseBase fields plus a personal flag, options and
 * availability, with isActive read into IsAvailable.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.Contracts.Obsoletes
{
    [DataContract]
    public sealed class LicenseData : LicenseBase
    {
        [DataMember(Name = "isPersonal")]
        public bool IsPersonal { get; set; }

        [DataMember(Name = "licenseOptions")]
        public LicenseOption[]? LicenseOptions { get; set; }

        [DataMember(Name = "isActive")]
        public bool? IsAvailable { get; set; }
    }

}
