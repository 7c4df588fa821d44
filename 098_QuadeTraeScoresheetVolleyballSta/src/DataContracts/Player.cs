/*
 * Describes one rostered player: identifiers, local and international names, shirt number,
 * position, starter flag, nationality and date of birth. Each property is mapped to a JSON key.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    [DebuggerDisplay("{FirstName} {FamilyName}")]
    public class Player
    {
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Kept as a string, so shirt numbers are not parsed as integers.
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// Non-nullable, so an absent playingPosition key leaves the first member, Universal.
        /// </summary>
        [DataMember(Name = "playingPosition")]
        public PlayingPosition PlayingPosition { get; set; }

        [DataMember(Name = "isStarter")]
        public bool IsStarter { get; set; }

        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// Read through DateConverter from the data-warehouse serialization namespace, a different
        /// converter from the date-time ones on Match.
        /// </summary>
        [DataMember(Name = "dob")]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DateOfBirth { get; set; }
    }
}
