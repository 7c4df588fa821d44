using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    /// <summary>
    /// Fields shared by every licence; the JSON names come from the DataMember attributes, so
    /// renaming a property does not change the wire format.
    /// </summary>
    [DataContract]
    public class LicenseBase
    {
        /// <summary>
        /// The code assigned to machine.
        /// </summary>
        [DataMember(Name = "licenseCode")]
        public string LicenseCode { get; set; }

        /// <summary>
        /// Product name of the license.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// This relates to the product to which this license relates to.
        /// </summary>
        [DataMember(Name = "product")]
        public string Product { get; set; }

        /// <summary>
        /// Sport name.
        /// </summary>
        [DataMember(Name = "sport")]
        public string Sport { get; set; }

        /// <summary>
        /// Link expiry time.
        /// </summary>
        [DataMember(Name = "expiryDate")]
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// The point of time at which license was generated.
        /// </summary>
        [DataMember(Name = "generationData")]
        public DateTime GenerationDate { get; set; }

        /// <summary>
        /// The admin password to be set on LiveStats.
        /// </summary>
        [DataMember(Name = "adminPassword")]
        public string AdminPassword { get; set; }

        /// <summary>
        /// The details of game agreed between provider and client. It does not necessarily enforce the game
        /// to be played in that configuration, though it is indicative what games are to be played.
        /// </summary>
        [DataMember(Name = "matches")]
        public Match[] Matches { get; set; }
    }
}
