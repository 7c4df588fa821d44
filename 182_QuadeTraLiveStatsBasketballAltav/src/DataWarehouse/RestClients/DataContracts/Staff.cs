/*
 * Describes one staff member, the element type of Fixture.Officials: staff type and sub-type,
 * person id, names in several forms, shirt number, coach and official flags, external id and
 * nationality.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Staff
    {
        /// <summary>
        /// Nullable enum that stays null if absent and is read by name through StringEnumConverter.
        /// SubStaffType, by contrast, is a free string with no enum check.
        /// </summary>
        [DataMember(Name = "staffType")]
        public StaffType? StaffType { get; set; }

        [DataMember(Name = "subStaffType")]
        public string SubStaffType { get; set; }

        /// <summary>
        /// A plain int, so an absent key gives 0 and a JSON null makes the read fail.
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
        /// Both flags are nullable, so true, false and unknown stay distinct; neither flag is
        /// derived from StaffType.
        /// </summary>
        [DataMember(Name = "isCoach")]
        public bool? IsCoach { get; set; }

        [DataMember(Name = "isOfficial")]
        public bool? IsOfficial { get; set; }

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

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }
    }
}
