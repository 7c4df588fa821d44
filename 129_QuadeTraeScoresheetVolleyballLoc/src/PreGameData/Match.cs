/*
 * Data contract for the scheduled match within GameSetup, where it is serialized under the key
 * "game".
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Match
    {
        [DataMember(Name = "matchId")]
        public EntityId MatchId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "number")]
        public int? Number { get; set; }

        /// <summary>
        /// The scheduled time is held twice, as ScheduledTime and ScheduledTimeUtc; both are
        /// nullable and are separate values.
        /// </summary>
        [DataMember(Name = "scheduledTime")]
        public DateTime? ScheduledTime { get; set; }

        [DataMember(Name = "scheduledTimeUtc")]
        public DateTime? ScheduledTimeUtc { get; set; }

        /// <summary>
        /// These non-nullable flags default to false until set.
        /// </summary>
        [DataMember(Name = "atNeutralVenue")]
        public bool AtNeutralVenue { get; set; }

        [DataMember(Name = "inConference")]
        public bool InConference { get; set; }

        [DataMember(Name = "phaseName")]
        public string PhaseName { get; set; }
    }
}
