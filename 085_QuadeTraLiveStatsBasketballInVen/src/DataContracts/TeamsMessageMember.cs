/*
 * Data contract for a non-playing team member in a teams message, used for the coach and both
 * assistant coaches. It holds a person id, names and nationality. The constructor sets every
 * string to empty, so an unfilled member serializes with empty strings instead of nulls. Clone is
 * a shallow copy. With only an int and strings as members, the copy shares nothing that can be
 * changed in place.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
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

        [DataMember(Name = "scoreboardName")]
        public string ScoreBoardName { get; set; }

        /// <summary>
        /// The wire name is "TVName" in capitals, unlike the camelCase names around it. Changing it
        /// changes the serialized field name.
        /// </summary>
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

        public TeamsMessageMember()
        {
            FamilyName = "";
            FirstName = "";
            InternationalFamilyName = "";
            InternationalFirstName = "";
            ScoreBoardName = "";
            TvName = "";
            NickName = "";
            ExternalId = "";
            NationalityCodeIoc = "";
            NationalityCode = "";
            Nationality = "";
        }

        public TeamsMessageMember Clone()
        {
            return (TeamsMessageMember)MemberwiseClone();
        }
    }
}
