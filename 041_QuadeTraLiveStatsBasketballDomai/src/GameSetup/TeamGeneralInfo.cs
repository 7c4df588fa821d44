/*
 * Holds the general details of one team as a data contract. No member sets IsRequired, so every
 * member is optional. On deserialization, absent strings and Id stay null, absent win and loss
 * counts read as 0, and an absent IsExhibitionGame reads as false. There is no constructor or
 * validation, so callers fill the properties directly.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class TeamGeneralInfo
    {
        [DataMember(Name = "teamId")]
        public Id TeamId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "shortName")]
        public string ShortName { get; set; }

        [DataMember(Name = "longCode")]
        public string LongCode { get; set; }

        [DataMember(Name = "shortCode")]
        public string ShortCode { get; set; }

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

        /// <summary>
        /// The four win and loss counters are plain ints with no range check. A missing member and
        /// a true zero record look the same.
        /// </summary>
        [DataMember(Name = "competitionWins")]
        public int CompetitionWins { get; set; }

        [DataMember(Name = "competitionLosses")]
        public int CompetitionLosses { get; set; }

        [DataMember(Name = "conferenceWins")]
        public int ConferenceWins { get; set; }

        [DataMember(Name = "conferenceLosses")]
        public int ConferenceLosses { get; set; }

        [DataMember(Name = "teamAdvantage")]
        public TeamAdvantage TeamAdvantage { get; set; }

        /// <summary>
        /// Stored per team, so the two team records in one command can disagree. Nothing here
        /// reconciles them.
        /// </summary>
        [DataMember(Name = "isExhibitionGame")]
        public bool IsExhibitionGame { get; set; }
    }
}
