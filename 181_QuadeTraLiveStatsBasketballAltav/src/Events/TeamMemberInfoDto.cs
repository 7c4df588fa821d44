/*
 * A team member whose kind comes from TeamMemberTypeDto, with ids, local and international names,
 * country, display names and a deletion flag; its id and name fields match those of
 * OfficialInfoDto.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class TeamMemberInfoDto
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "type")]
        public TeamMemberTypeDto Type { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "surname")]
        public string Surname { get; set; }

        [DataMember(Name = "internationalName")]
        public string InternationalName { get; set; }

        [DataMember(Name = "internationalSurname")]
        public string InternationalSurname { get; set; }

        /// <summary>
        /// ExternalId is an int that reads 0 when absent, while DwhExternalId is a separate string
        /// id.
        /// </summary>
        [DataMember(Name = "externalId")]
        public int ExternalId { get; set; }

        [DataMember(Name = "dwhExternalId")]
        public string DwhExternalId { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "tvName")]
        public string TvName { get; set; }

        [DataMember(Name = "nickname")]
        public string Nickname { get; set; }

        [DataMember(Name = "namePronunciation")]
        public string NamePronunciation { get; set; }

        /// <summary>
        /// A flag on the entry, so a deleted member can still appear in a serialized list.
        /// </summary>
        [DataMember(Name = "isDeleted")]
        public bool IsDeleted { get; set; }
    }
}
