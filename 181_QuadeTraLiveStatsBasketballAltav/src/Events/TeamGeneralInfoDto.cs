/*
 * A team's general details as serialized in events: names and short names, long and short codes,
 * international forms, colors, website and an id under DwhTeamId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class TeamGeneralInfoDto
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "shortName")]
        public string ShortName { get; set; }

        [DataMember(Name = "longCode")]
        public string LongCode { get; set; }

        [DataMember(Name = "shortCode")]
        public string ShortCode { get; set; }

        /// <summary>
        /// An int, unlike the string DwhExternalId of players and officials, so an absent value
        /// reads as 0.
        /// </summary>
        [DataMember(Name = "dwhTeamId")]
        public int DwhTeamId { get; set; }

        /// <summary>
        /// Colors are free text with no format checked here.
        /// </summary>
        [DataMember(Name = "primaryColor")]
        public string PrimaryColor { get; set; }

        [DataMember(Name = "secondaryColor")]
        public string SecondaryColor { get; set; }

        [DataMember(Name = "nameInternational")]
        public string NameInternational { get; set; }

        [DataMember(Name = "shortNameInternational")]
        public string ShortNameInternational { get; set; }

        [DataMember(Name = "codeInternational")]
        public string CodeInternational { get; set; }

        [DataMember(Name = "website")]
        public string Website { get; set; }
    }
}
