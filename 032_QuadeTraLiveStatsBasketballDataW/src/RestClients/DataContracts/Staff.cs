using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Official or coach entry in Fixture.Officials.
    /// </summary>
    [DataContract]
    public class Staff
    {
        /// <summary>
        /// Unknown staff types read as null.
        /// </summary>
        [DataMember(Name = "staffType")]
        [JsonConverter(typeof(EnumSerializer))]
        public StaffType? StaffType { get; set; }

        /// <summary>
        /// Free text rather than an enum.
        /// </summary>
        [DataMember(Name = "subStaffType")]
        public string SubStaffType { get; set; }

        /// <summary>
        /// Non-nullable, so a missing order reads as 0.
        /// </summary>
        [DataMember(Name = "staffOrder")]
        public int StaffOrder { get; set; }

        [DataMember(Name = "personId")]
        public int PersonId { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Kept as a string, as for players.
        /// </summary>
        [DataMember(Name = "shirtNumber")]
        public string ShirtNumber { get; set; }

        /// <summary>
        /// When set indicates the staff has been named as a Coach
        /// </summary>
        [DataMember(Name = "isCoach")]
        public bool? IsCoach { get; set; }

        /// <summary>
        /// Nullable, with the same three states as IsCoach.
        /// </summary>
        [DataMember(Name = "isOfficial")]
        public bool? IsOfficial { get; set; }

        /// <summary>
        /// Staff’s name formatted as used on TV
        /// </summary>
        [DataMember(Name = "TVName")]
        public string TvName { get; set; }

        /// <summary>
        /// Staff’s full Family Name (not formatted for display)
        /// </summary>
        [DataMember(Name = "internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        /// <summary>
        /// Staff’s full First Name (not formatted for display)
        /// </summary>
        [DataMember(Name = "internationalFirstName")]
        public string InternationalFirstName { get; set; }

        /// <summary>
        /// Staff’s full Nickname (not formatted for display)
        /// </summary>
        [DataMember(Name = "nickName")]
        public string NickName { get; set; }

        /// <summary>
        /// IETF BCP 47 language tag for pronouncing staff name. We currently 
        /// support the following languages:
        /// Chinese (zh-CN)
        /// Spanish (es-ES)
        /// English (en-US)
        /// </summary>
        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        /// <summary>
        /// Held as a string from the service.
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// 3 digit IOC country code for the staff nationality
        /// </summary>
        [DataMember(Name = "nationalityCode")]
        public string NationalityCode { get; set; }

        /// <summary>
        /// Both code fields are strings taken as sent.
        /// </summary>
        [DataMember(Name = "nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        /// <summary>
        /// Free text name of the nationality.
        /// </summary>
        [DataMember(Name = "nationality")]
        public string Nationality { get; set; }
    }
}
