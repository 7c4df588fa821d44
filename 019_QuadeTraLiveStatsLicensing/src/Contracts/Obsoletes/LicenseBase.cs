/*
 * Fields shared by the obsolete license format, bound by DataContract names. LicenseData extends
 * this class, and ToModelLicense copies these fields into Models.License. Matches starts as an
 * empty array rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.Contracts.Obsoletes
{
    [DataContract]
    public class LicenseBase
    {

        [DataMember(Name = "licenseCode")]
        public string? LicenseCode { get; set; }

        [DataMember(Name = "name")]
        public string? Name { get; set; }

        [DataMember(Name = "product")]
        public string? Product { get; set; }

        [DataMember(Name = "sport")]
        public string? Sport { get; set; }

        [DataMember(Name = "expiryDate")]
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// The wire name is generationData, not generationDate, and the property binds only to this
        /// exact string.
        /// </summary>
        [DataMember(Name = "generationData")]
        public DateTime GenerationDate { get; set; }

        [DataMember(Name = "adminPassword")]
        public string? AdminPassword { get; set; }

        [DataMember(Name = "matches")]
        public Match[] Matches { get; set; } = Array.Empty<Match>();
    }
}
