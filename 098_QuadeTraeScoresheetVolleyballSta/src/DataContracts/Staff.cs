/*
 * Holds the person fields shared by Official and TeamStaff: identifiers, local and international
 * names, shirt number, nationality and ordering.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts
{
    [DataContract]
    public class Staff
    {
        /// <summary>
        /// Nullable here, unlike Player.PersonId, so a staff entry may arrive without an
        /// identifier.
        /// </summary>
        [DataMember(Name = "personId")]
        public int? PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// The key is upper-case TVName while the property is TvName; the key decides
        /// serialization.
        /// </summary>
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
        /// Nullable, so a missing staffOrder key stays distinguishable from zero.
        /// </summary>
        [DataMember(Name = "staffOrder")]
        public int? StaffOrder { get; set; }
    }
}
