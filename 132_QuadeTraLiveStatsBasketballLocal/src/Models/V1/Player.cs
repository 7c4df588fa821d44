/*
 * Holds one player's record: ids, names in several forms (local, international, scoreboard, TV,
 * nickname, pronunciation), shirt numbers, position, nationality, birth date, gender, photo,
 * statistics and custom values. Values are taken as read and no field is derived from another;
 * most are nullable or reference types, so absent data stays null.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
{
    [DataContract]
    public class Player
    {
        /// <summary>
        /// Pno and PersonId are both non-nullable ints, so either reads as 0 when missing.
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

        [DataMember(Name = "sportClass")]
        public string SportClass { get; set; }

        /// <summary>
        /// Shirt numbers are strings, so a value such as "07" stays distinct from "7".
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        [DataMember(Name = "playingPosition")]
        public string PlayingPosition { get; set; }

        [DataMember(Name = "isStarter")]
        public bool? IsStarter { get; set; }

        [DataMember(Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        /// <summary>
        /// The JSON key is upper-case TVName.
        /// </summary>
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
        /// Read through DateConverter; nullable, so a missing dob stays null.
        /// </summary>
        [DataMember(Name = "dob")]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DateOfBirth { get; set; }

        [DataMember(Name = "gender")]
        [JsonConverter(typeof(EnumSerializer))]
        public Gender? Gender { get; set; }

        /// <summary>
        /// Read through ImageConverter, so an array here leaves Photo null.
        /// </summary>
        [DataMember(Name = "photo")]
        public Image Photo { get; set; }

        /// <summary>
        /// Bound to the competitionStatistics key.
        /// </summary>
        [DataMember(Name = "competitionStatistics")]
        public Statistics Statistics { get; set; }

        [DataMember(Name = "homeShirtNumber")]
        public string HomeShirtNumber { get; set; }

        [DataMember(Name = "awayShirtNumber")]
        public string AwayShirtNumber { get; set; }

        /// <summary>
        /// Bound to the customValues key; PlayerDetails holds PlayerYear.
        /// </summary>
        [DataMember(Name = "customValues")]
        public PlayerDetails Details { get; set; }
    }
}
