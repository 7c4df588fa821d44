/*
 * Decrypted license contents, read from JSON by DataMember names. LicenseOptions uses the type
 * from the contracts assembly referenced through the LicenseContracts extern alias.
 */
extern alias LicenseContracts;

using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;
using LicenseOption = LicenseContracts::QuadeTra.LiveStats.License.Contracts.V1.LicenseOption;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels
{
    [DataContract]
    public class License
    {
        [DataMember(Name = "licenseCode")]
        public string LicenseCode { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "product")]
        public Product Product { get; set; }

        [DataMember(Name = "sport")]
        public Sport Sport { get; set; }

        [DataMember(Name = "expiryDate")]
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// The JSON name "generationData" fills GenerationDate, so the wire name must stay as
        /// written.
        /// </summary>
        [DataMember(Name = "generationData")]
        public DateTime GenerationDate { get; set; }

        [DataMember(Name = "adminPassword")]
        public string AdminPassword { get; set; }

        [DataMember(Name = "licenseOptions")]
        public LicenseOption[] LicenseOptions { get; set; }

        [DataMember(Name = "matches")]
        public Match[] Matches { get; set; }

        /// <summary>
        /// LicensingClient sets this to the ciphertext the license was decrypted from, replacing
        /// any value in the JSON.
        /// </summary>
        [DataMember(Name = "encryptedData")]
        public string EncryptedData { get; set; }

        /// <summary>
        /// Filled from "isActive"; null when the JSON omits it.
        /// </summary>
        [DataMember(Name = "isActive")]
        public bool? IsAvailable { get; set; }
    }
}
