using System;

using System.Runtime.Serialization;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class Player
    {
        /// <summary>
        /// Player number
        /// </summary>
        [DataMember(Name = "pno")]
        public int Pno { get; set; }

        /// <summary>
        /// Unique identifier of the player. Normally equals to Player Number (Pno)
        /// </summary>
        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        /// <summary>
        /// Player family name
        /// </summary>
        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        /// <summary>
        /// Player first name
        /// </summary>
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Player height
        /// </summary>
        [DataMember(Name = "height")]
        public double? Height { get; set; }

        /// <summary>
        /// Player shirt number as it appears on the uniform
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// Player playing position
        /// </summary>
        [DataMember(Name = "playingPosition")]
        public string PlayingPosition { get; set; }

        /// <summary>
        /// If the player is a starter
        /// </summary>
        [DataMember(Name = "isStarter")]
        public bool? IsStarter { get; set; }

        /// <summary>
        /// Player name as it appears on the scoreboard
        /// </summary>
        [DataMember(Name = "scoreboardName")]
        public string ScoreboardName { get; set; }

        /// <summary>
        /// Player name as it appears on TV
        /// </summary>
        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        /// <summary>
        /// Player family name in international language
        /// </summary>
        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        /// <summary>
        /// Player first name in international language
        /// </summary>
        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        /// <summary>
        /// Player nickname
        /// </summary>
        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        /// <summary>
        /// Player website
        /// </summary>
        [DataMember(Name = "website")]
        public string Website { get; set; }

        /// <summary>
        /// Player reference to international formats
        /// </summary>
        [DataMember(Name = "internationalReference")]
        public string InternationalReference { get; set; }

        /// <summary>
        /// Phonetic representation of player name for correct pronunciation
        /// </summary>
        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        /// <summary>
        /// External system identifier of the player record
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Player country code
        /// If GridServer 2 API is used, the codes might be presented in one of three different formats over time:
        /// 1) ISO 2363 2-character alphabetic codes
        /// 2) IOC 3-character alphabetic codes
        /// 3) The GridServer veteran format (for a limited period of time), which consisted of 2 characters for leagues associated with ALTAVEL and the IOC, and 3-characters otherwise
        /// 4) The fully conformant ISO 2363 2-character codes (ultimate format for all GridServer 2 to be consistent with other codes)
        /// </summary>
        /// <remarks>
        /// WARNING! Deprecated
        /// </remarks>
        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        /// <summary>
        /// Player country code in IOC format.
        /// If GridServer 2 API is used, the codes might be presented in one of three different formats over time:
        /// 1) ISO 2363 2-character alphabetic codes
        /// 2) IOC 3-character alphabetic codes- only thing right now
        /// 3) The GridServer veteran format (for a limited period of time), which consisted of 2 characters for leagues associated with ALTAVEL and the IOC, and 3-characters otherwise
        /// 4) The fully conformant ISO 2363 2-character codes (ultimate format for all GridServer 2 to be consistent with other codes)
        /// </summary>
        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        /// <summary>
        /// Team country name
        /// </summary>
        /// <remarks>
        /// WARNING! Deprecated
        /// </remarks>
        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// Date of birth
        /// </summary>
        [DataMember(Name = "dob")]
        [JsonConverter(typeof(DateConverter))]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Player gender
        /// </summary>
        [DataMember(Name = "gender")]
        public Gender? Gender { get; set; }

        /// <summary>
        /// Team player logo (with URL for the actual image)
        /// </summary>
        [DataMember(Name = "photo")]
        public Image Photo { get; set; }

        /// <summary>
        /// Aggregated stats of the player in the current competition
        /// Only returned if the player has played at least one match in the competition
        /// </summary>
        [DataMember(Name = "competitionStatistics")]
        public CompetitionStatistics CompetitionStatistics { get; set; }
    }
}
