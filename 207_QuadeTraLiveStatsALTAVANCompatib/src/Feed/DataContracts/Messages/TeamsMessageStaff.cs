/*
 * Describes one staff member of a team: person id, names in local, international, scoreboard and
 * TV forms, nickname, external id, nationality and staff type.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TeamsMessageStaff
    {
        /// <summary>
        /// Unlike players, staff carry no pno, role or shirt number here.
        /// </summary>
        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        /// <summary>
        /// ScoreBoardName binds to "scoreboardName", the same key the player class reads into
        /// ScoreboardName; the key, not the property's casing, decides the match.
        /// </summary>
        [DataMember(Name = "scoreboardName")]
        public string ScoreBoardName { get; set; }

        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        [DataMember(Name = "type")]
        public StaffType Type { get; set; }
    }
}
