/*
 * Describes one staff member on a team: their type and sub-type, identity, shirt number, coach and
 * official flags, and name variants and nationality fields.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class Staff
    {
        /// <summary>
        /// StaffType is nullable, while SubStaffType is a plain string with no fixed set of values.
        /// </summary>
        [DataMember(Name = "staffType")]
        public StaffType? StaffType { get; set; }

        [DataMember(Name = "subStaffType")]
        public string SubStaffType { get; set; }

        /// <summary>
        /// PersonId is a plain int and becomes 0 when the key is missing.
        /// </summary>
        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// IsCoach and IsOfficial are nullable, so a missing flag is null rather than false.
        /// </summary>
        [DataMember(Name = "isCoach")]
        public bool? IsCoach { get; set; }

        [DataMember(Name = "isOfficial")]
        public bool? IsOfficial { get; set; }

        /// <summary>
        /// The wire key is upper-case TVName, which differs from the property's casing.
        /// </summary>
        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Nationality comes in three separate fields: code, IOC code and name.
        /// </summary>
        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }
    }
}
