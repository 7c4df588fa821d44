/*
 * Data contract for one team's details: identity, names and codes, home or away side, conference
 * and overall records, and the exhibition flag.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// One team's details, as TeamDetailsUpdatedEvent carries them.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class TeamDetails
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// ExternalId is a string, separate from the TeamId enum that tells the two teams of a game
        /// apart.
        /// </summary>
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "shortName")]
        public string ShortName { get; set; }

        [DataMember(Name = "shortCode")]
        public string ShortCode { get; set; }

        [DataMember(Name = "longCode")]
        public string LongCode { get; set; }

        [DataMember(Name = "teamAdvantage")]
        public TeamAdvantage TeamAdvantage { get; set; }

        /// <summary>
        /// Each wins, losses and draws triple fits MatchStatistics: 10, 4 and 2 with a Win counted
        /// give the string "11-4-2".
        /// </summary>
        [DataMember(Name = "conferenceWins")]
        public int ConferenceWins { get; set; }

        [DataMember(Name = "conferenceLosses")]
        public int ConferenceLosses { get; set; }

        [DataMember(Name = "conferenceDraws")]
        public int ConferenceDraws { get; set; }

        [DataMember(Name = "overallWins")]
        public int OverallWins { get; set; }

        [DataMember(Name = "overallLosses")]
        public int OverallLosses { get; set; }

        [DataMember(Name = "overallDraws")]
        public int OverallDraws { get; set; }

        /// <summary>
        /// MatchStatistics.GetMatchStatistics returns the record unchanged when given a true
        /// exhibition flag, so an exhibition game adds no win, loss or draw.
        /// </summary>
        [DataMember(Name = "isExhibitionGame")]
        public bool IsExhibitionGame { get; set; }
    }
}
