/*
 * Describes a team member who is not a player, as used for the coach and assistant coaches. It
 * holds a person id, local and international names, scoreboard, TV and nick names, an external id
 * and nationality fields.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class TeamsMessageMember
    {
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
        /// ScoreBoardName maps to scoreboardName, and TvName maps to the upper-case wire name
        /// TVName.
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

        /// <summary>
        /// NationalityCodeIoc maps to nationalityCodeIOC, next to the plain code and the
        /// nationality text.
        /// </summary>
        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }
    }
}
