/*
 * Describes one player as read from JSON: identifiers, names in several forms, height, shirt and
 * position, nationality, date of birth, gender, a photo and the player's CompetitionStatistics.
 * Nullable fields such as Height, IsStarter, DateOfBirth and Gender stay null when their keys are
 * absent or null. PersonId and Pno default to 0 in that case.
 */
using QuadeTra.LiveStats.DataWarehouse.Serialization;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Player
    {
        /// <summary>
        /// Bound to the JSON key "pno". It is a plain int, so an absent key gives 0 and a JSON null
        /// makes the read fail.
        /// </summary>
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "height")]
        public double? Height { get; set; }

        /// <summary>
        /// Kept as a string, so the value is stored exactly as sent, with no numeric parsing.
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "playingPosition")]
        public string PlayingPosition { get; set; }

        [DataMember(Name = "isStarter")]
        public bool? IsStarter { get; set; }

        [DataMember(Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }

        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// Parsed by DateConverter instead of the default DateTime handling, and nullable, so a
        /// missing date stays null.
        /// </summary>
        [DataMember(Name = "dob")]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DateOfBirth { get; set; }

        [DataMember(Name = "gender")]
        public Gender? Gender { get; set; }

        [DataMember(Name = "photo")]
        public Image Photo { get; set; }

        /// <summary>
        /// Null when the JSON has no competitionStatistics object.
        /// </summary>
        [DataMember(Name = "competitionStatistics")]
        public CompetitionStatistics CompetitionStatistics { get; set; }
    }
}
