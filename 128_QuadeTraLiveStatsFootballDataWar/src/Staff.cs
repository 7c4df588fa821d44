/*
 * Base record for a named person attached to a fixture: identifiers, local and international
 * names, shirt number, role flags, nationality and ordering. Official and TeamStaff derive from
 * it, and each adds its own StaffType.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class Staff
    {
        [DataMember(Name = "subStaffType")]
        public string SubStaffType { get; set; }

        [DataMember(Name = "personId")]
        public int? PersonId { get; set; }

        [DataMember(Name = "gsId")]
        public int? GsId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// ShirtNumber is a string, so values are kept exactly as sent rather than parsed.
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// IsCoach and IsOfficial are nullable flags separate from the subclasses' StaffType.
        /// Nothing here keeps them consistent.
        /// </summary>
        [DataMember(Name = "isCoach")]
        public bool? IsCoach { get; set; }

        [DataMember(Name = "isOfficial")]
        public bool? IsOfficial { get; set; }

        /// <summary>
        /// The JSON key is the upper-case TVName; the property renames it TvName.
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

        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }

        /// <summary>
        /// StaffOrder is only stored; no code here sorts staff by it.
        /// </summary>
        [DataMember(Name = "staffOrder")]
        public int? StaffOrder { get; set; }
    }
}
