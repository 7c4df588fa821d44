/*
 * Gathers one team's data: details, two TeamStatistics sets (competition-wide and conference), and
 * the player and staff arrays; absent members are left null.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2
{
    [DataContract]
    public sealed class Team
    {
        [DataMember(Name = "details")]
        public TeamDetails Details { get; set; }

        [DataMember(Name = "competitionStatistics")]
        public TeamStatistics CompetitionStatistics { get; set; }

        /// <summary>
        /// Same type as CompetitionStatistics, bound to the conferenceStatistics key.
        /// </summary>
        [DataMember(Name = "conferenceStatistics")]
        public TeamStatistics ConferenceStatistics { get; set; }

        [DataMember(Name = "players")]
        public Player[] Players { get; set; }

        [DataMember(Name = "staff")]
        public Staff[] Staff { get; set; }
    }
}
