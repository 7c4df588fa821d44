using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.Serialization; 
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Player entry; Pno is the player number, while PersonId is a separate person id.
    /// </summary>
    [DataContract]
    public class Player
    {
        /// <summary>
        /// Player number (pno)
        /// </summary>
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Nullable, so a missing height is null rather than 0.
        /// </summary>
        [DataMember(Name = "height")]
        public double? Height { get; set; }

        /// <summary>
        /// Class number for wheelchair basketball or Paralympic basketball players
        /// </summary>
        [DataMember(Name = "sportClass")]
        public string SportClass { get; set; }

        /// <summary>
        /// Competition Shirt Number
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// Free text, not an enum, so any value the service sends is kept.
        /// </summary>
        [DataMember(Name = "playingPosition")]
        public string PlayingPosition { get; set; }

        /// <summary>
        /// When set indicates the player has been named as having started the game
        /// </summary>
        [DataMember(Name = "isStarter")]
        public bool? IsStarter { get; set; }

        /// <summary>
        /// Player’s name formatted for use in small displays (like a scoreboard)
        /// </summary>
        [DataMember(Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        /// <summary>
        /// Player’s name formatted as used on TV
        /// </summary>
        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        /// <summary>
        /// Player’s full Family Name (not formatted for display)
        /// </summary>
        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        /// <summary>
        /// Player’s full First Name (not formatted for display)
        /// </summary>
        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        /// <summary>
        /// Player’s full Nickname (not formatted for display)
        /// </summary>
        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        /// <summary>
        /// Player website
        /// </summary>
        [DataMember(Name = "website")]
        public string Website { get; set; }

        /// <summary>
        /// Alternative way to specify players (e.g. international federation player id)
        /// </summary>
        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        /// <summary>
        /// IETF BCP 47 language tag for pronouncing player name. We currently 
        /// support the following languages:
        /// Chinese (zh-CN)
        /// Spanish (es-ES)
        /// English (en-US)
        /// </summary>
        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// 3 digit IOC country code for the player’s nationality
        /// </summary>
        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// Read with DateConverter; null when absent.
        /// </summary>
        [DataMember(Name = "dob")]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// An unknown gender value reads as null and logs a warning.
        /// </summary>
        [DataMember(Name = "gender")]
        [JsonConverter(typeof(EnumSerializer))]
        public Gender? Gender { get; set; }

        /// <summary>
        /// Null when absent or when the service sends an array.
        /// </summary>
        [DataMember(Name = "photo")]
        public Image Photo { get; set; }

        /// <summary>
        /// Maps from the JSON key "competitionStatistics".
        /// </summary>
        [DataMember(Name = "competitionStatistics")]
        public Statistics Statistics { get; set; }

        /// <summary>
        /// Home and away shirt numbers are kept apart from ShirtNumber; any of them may be null.
        /// </summary>
        [DataMember(Name = "homeShirtNumber")]
        public string HomeShirtNumber { get; set; }

        [DataMember(Name = "awayShirtNumber")]
        public string AwayShirtNumber { get; set; }

        /// <summary>
        /// The name ‘customValues’ indicates that this data may not be formally 
        /// defined by the data provider. ‘Local details’ of particular events can be 
        /// provided here if required either by a competition, by a venue, or by 
        /// partners. For example: this may be useful to indicate a 
        /// players personal details such as dietary requirements or attitude to 
        /// training or disciplinary history.
        /// </summary>
        [DataMember(Name = "customValues")]
        public PlayerDetails Details { get; set; }
    }
}
