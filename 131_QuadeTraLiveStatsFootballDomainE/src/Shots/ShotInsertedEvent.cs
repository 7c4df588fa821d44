/*
 * A shot inserted beside an existing action. In one event it carries the fields that the shot
 * workflow step events otherwise set one at a time.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    [DataContract]
    public class ShotInsertedEvent : GameActionInsertedEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public int PlayerId { get; set; }

        /// <summary>
        /// Outcome is required here, while OutcomeZone below may be null.
        /// </summary>
        [DataMember(Name = "outcome")]
        public ShotOutcome Outcome { get; set; }

        [DataMember(Name = "outcomeZone")]
        public ShotOutcomeZone? OutcomeZone { get; set; }

        [DataMember(Name = "locationWithinSection")]
        public Location LocationWithinSection { get; set; }

        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        /// <summary>
        /// Null leaves open whether the shot was saved; IsTeamSave defaults to false.
        /// </summary>
        [DataMember(Name = "wasSaved")]
        public bool? WasSaved { get; set; }

        [DataMember(Name = "isTeamSave")]
        public bool IsTeamSave { get; set; }
    }
}
