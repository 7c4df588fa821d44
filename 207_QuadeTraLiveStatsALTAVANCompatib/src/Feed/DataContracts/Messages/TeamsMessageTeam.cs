/*
 * Groups one team's data in the teams message: its number, competition and conference statistics,
 * identity detail, player list and staff array.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TeamsMessageTeam
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        /// <summary>
        /// Both statistics blocks share the TeamStatistics shape, so competition and conference
        /// records are read the same way.
        /// </summary>
        [DataMember(Name = "competitionStatistics")]
        public TeamStatistics CompetitionStatistics { get; set; }

        [DataMember(Name = "conferenceStatistics")]
        public TeamStatistics ConferenceStatistics { get; set; }

        [DataMember(Name = "detail")]
        public TeamsMessageDetail Detail { get; set; }

        [DataMember(Name = "players")]
        public List<TeamsMessagePlayer> Players { get; set; }

        [DataMember(Name = "staff")]
        public TeamsMessageStaff[] Staff { get; set; }
    }
}
