/*
 * One rostered player as serialized in events: ids, names in local and international form, shirt
 * number, position, flags, body and nationality details, and display names. Most values are
 * strings with no format enforced here, so Height and Dob arrive as text and are passed on as
 * given.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class PlayerInfoDto
    {
        /// <summary>
        /// PlayerId, ExternalId and DwhExternalId are three separate ids; the first two are ints
        /// that read 0 when absent, and the last is a string.
        /// </summary>
        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "surname")]
        public string Surname { get; set; }

        [DataMember(Name = "internationalName")]
        public string InternationalName { get; set; }

        [DataMember(Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        [DataMember(Name = "externalId")]
        public int ExternalId { get; set; }

        [DataMember(Name = "dwhExternalId")]
        public string DwhExternalId { get; set; }

        [DataMember(Name = "position")]
        public string Position { get; set; }

        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// IsCaptain and IsActive default to false when they are missing from the payload.
        /// </summary>
        [DataMember(Name = "isCaptain")]
        public bool IsCaptain { get; set; }

        [DataMember(Name = "isActive")]
        public bool IsActive { get; set; }

        [DataMember(Name = "height")]
        public string Height { get; set; }

        /// <summary>
        /// Nullable, so a player with no classification stays null rather than 0.
        /// </summary>
        [DataMember(Name = "classification")]
        public double? Classification { get; set; }

        [DataMember(Name = "gender")]
        public string Gender { get; set; }

        [DataMember(Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(Name = "dob")]
        public string Dob { get; set; }

        [DataMember(Name = "nickname")]
        public string Nickname { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIoc")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(Name = "scoreboardName")]
        public string ScoreboardName { get; set; }
    }
}
