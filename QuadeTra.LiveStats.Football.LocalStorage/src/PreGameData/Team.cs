/*
 * Team in pre-game data: its id, names, short name and code, country, roster and season records.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Team
    {
        [DataMember(Name = "teamId")] public EntityId TeamId { get; set; }
        [DataMember(Name = "name")] public EntityName Name { get; set; }
        [DataMember(Name = "shortName")] public EntityName ShortName { get; set; }
        [DataMember(Name = "shortCode")] public EntityName ShortCode { get; set; }
        [DataMember(Name = "country")] public Country Country { get; set; }
        /// <summary>
        /// A plain bool rather than nullable, so a team missing this key deserializes as not the
        /// home competitor.
        /// </summary>
        [DataMember(Name = "isHomeCompetitor")] public bool IsHomeCompetitor { get; set; }
        [DataMember(Name = "isExhibition")] public bool IsExhibition { get; set; }
        /// <summary>
        /// Players and staff are separate arrays; staff carry a member role instead of playing
        /// data.
        /// </summary>
        [DataMember(Name = "players")] public Player[] Players { get; set; }
        [DataMember(Name = "members")] public TeamMember[] Members { get; set; }
        /// <summary>
        /// Competition and conference records use the same win, loss and draw shape.
        /// </summary>
        [DataMember(Name = "competitionStatistics")] public TeamStatistics CompetitionStatistics { get; set; }
        [DataMember(Name = "conferenceStatistics")] public TeamStatistics ConferenceStatistics { get; set; }
    }
}
