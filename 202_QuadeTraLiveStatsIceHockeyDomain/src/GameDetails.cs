/*
 * Data contract holding one game's descriptive details; each property is serialized under the
 * camel-case name in its DataMember attribute, so renaming a property keeps the serialized form
 * while changing a Name alters it.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// The game's details, as GameDetailsUpdatedEvent carries them.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class GameDetails
    {
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        /// <summary>
        /// MatchId and Number are integers kept apart from the string ExternalId.
        /// </summary>
        [DataMember(Name = "matchId")]
        public int MatchId { get; set; }

        [DataMember(Name = "number")]
        public int Number { get; set; }

        [DataMember(Name = "attendance")]
        public int Attendance { get; set; }

        [DataMember(Name = "iceRink")]
        public string IceRink { get; set; }

        [DataMember(Name = "city")]
        public string City { get; set; }

        [DataMember(Name = "state")]
        public string State { get; set; }

        /// <summary>
        /// Carries no offset of its own; the game's offset from UTC travels separately in
        /// TimeZoneOffsetFromUtc.
        /// </summary>
        [DataMember(Name = "scheduledOn")]
        public DateTime ScheduledOn { get; set; }

        [DataMember(Name = "timeZoneOffsetFromUtc")]
        public TimeSpan TimeZoneOffsetFromUtc { get; set; }

        [DataMember(Name = "isConferenceGame")]
        public bool IsConferenceGame { get; set; }

        [DataMember(Name = "isNeutralVenue")]
        public bool IsNeutralVenue { get; set; }
    }
}
