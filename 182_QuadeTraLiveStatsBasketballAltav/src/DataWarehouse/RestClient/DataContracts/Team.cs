using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    /// <summary>
    /// A team entry in a fixture: its number, details, stats, roster and staff.
    /// </summary>
    [DataContract]
    public class Team
    {
        /// <summary>
        /// Team number
        /// </summary>
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        /// <summary>
        /// Team's meta
        /// </summary>
        [DataMember(Name = "details")]
        public Details Details { get; set; }

        /// <summary>
        /// Aggregated stats across the team’s previous matches in the competition.
        /// Only returned if the team has previously competed in the current competition
        /// </summary>
        [DataMember(Name = "competitionStatistics")]
        public CompetitionStatistics CompetitionStatistics { get; set; }

        /// <summary>
        ///  Player ID is zero is team is from outside of comeptition
        /// </summary>
        [DataMember(Name = "players")]
        public Player[] Players { get; set; }

        /// <summary>
        /// If Player ID is zero is team is from outside of comeptition
        /// </summary>
        [DataMember(Name = "staff")]
        public Staff[] Staff { get; set; }
    }
}
