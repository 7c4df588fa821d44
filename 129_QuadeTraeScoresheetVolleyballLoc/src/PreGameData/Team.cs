/*
 * One side of the game in GameSetup. It combines the team's id and names, country, color, home and
 * exhibition flags, the player roster, non-playing members, and win–loss records.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Team
    {
        [DataMember (Name = "teamId")]
        public EntityId TeamId { get; set; }

        [DataMember(Name = "name")]
        public EntityName Name { get; set; }

        [DataMember (Name = "shortName")]
        public EntityName ShortName { get; set; }

        [DataMember(Name = "shortCode")]
        public EntityName ShortCode { get; set; }

        [DataMember(Name = "country")]
        public Country Country { get; set; }

        [DataMember(Name = "color")]
        public string Color { get; set; }

        [DataMember(Name = "isHomeCompetitor")]
        public bool IsHomeCompetitor { get; set; }

        [DataMember(Name = "isExhibition")]
        public bool IsExhibition { get; set; }

        /// <summary>
        /// Players and Members are separate arrays: Players hold roster data through Player, and
        /// Members hold a TeamMemberType through TeamMember.
        /// </summary>
        [DataMember(Name = "players")]
        public Player[] Players { get; set; }

        [DataMember (Name = "members")]
        public TeamMember[] Members { get; set; }

        /// <summary>
        /// Competition and conference records use the same TeamStatistics shape.
        /// </summary>
        [DataMember (Name = "competitionStatistics")]
        public TeamStatistics CompetitionStatistics { get; set; }

        [DataMember (Name = "conferenceStatistics")]
        public TeamStatistics ConferenceStatistics { get; set; }
    }
}
