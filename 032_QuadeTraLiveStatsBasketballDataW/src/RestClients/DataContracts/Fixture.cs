/*
 * Fixture is the root type that GameSetupDataSerializer reads and writes.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class Fixture
    {
        [DataMember(Name = "matchInformation")]
        public MatchInformation MatchInformation { get; set; }

        [DataMember(Name = "officials")]
        public Staff[] Officials { get; set; }

        [DataMember(Name = "setup")]
        public Setup Setup { get; set; }

        [DataMember(Name = "standings")]
        public Standing[] Standings { get; set; }

        /// <summary>
        /// The JSON key "matches" fills ScheduledMatches; the two names differ.
        /// </summary>
        [DataMember(Name = "matches")]
        public ScheduleMatch[] ScheduledMatches { get; set; }
    }
}
