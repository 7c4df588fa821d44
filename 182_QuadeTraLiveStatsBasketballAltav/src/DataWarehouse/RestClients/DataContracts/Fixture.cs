/*
 * Root object for one fixture, read and written by GameSetupDataSerializer: match information,
 * officials, game setup, standings and the list of scheduled matches.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Fixture
    {
        [DataMember(Name="matchInformation")]
        public MatchInformation MatchInformation { get; set; }

        [DataMember(Name = "officials")]
        public Staff[] Officials { get; set; }

        [DataMember(Name="setup")]
        public Setup Setup { get; set; }

        [DataMember(Name = "standings")]
        public Standing[] Standings { get; set; }

        /// <summary>
        /// The JSON key "matches" binds to ScheduledMatches through its DataMember name.
        /// </summary>
        [DataMember(Name = "matches")]
        public ScheduleMatch[] ScheduledMatches { get; set; }
    }
}
