/*
 * Root record for a game's setup, tying together match information, officials, setup options,
 * standings and the scheduled-match list under their JSON keys; absent parts stay null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
{
    [DataContract]
    public class GameSetup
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
        /// The wire key is matches, not the property name.
        /// </summary>
        [DataMember(Name = "matches")]
        public ScheduleMatch[] ScheduledMatches { get; set; }
    }
}
