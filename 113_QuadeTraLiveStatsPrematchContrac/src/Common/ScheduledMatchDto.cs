using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Data model for a scheduled match
    /// </summary>
    [DataContract]
    public sealed record ScheduledMatchDto
    {
        /// <summary>
        /// ID (unique within data for a competition)
        /// </summary>
        [DataMember(Name = "id"), JsonPropertyName("id")]
        public required IdDto Id { get; init; }

        /// <summary>
        /// Name of match
        /// </summary>
        [DataMember(Name = "name"), JsonPropertyName("name")]
        public required string Name { get; init; }

        /// <summary>
        /// Scheduled start time.
        /// <para>For a 24-hour competition, the time will be in the time zone of the competition. Otherwise it will be in UTC time</para>
        /// </summary>
        [DataMember(Name = "startTime"), JsonPropertyName("startTime")]
        public required DateTime? StartTime { get; init; }

        /// <summary>
        /// Scheduled start time in UTC
        /// </summary>
        [DataMember(Name = "startTimeUtc"), JsonPropertyName("startTimeUtc")]
        public required DateTime? StartTimeUtc { get; init; }

        /// <summary>
        /// Match number
        /// </summary>
        [DataMember(Name = "number"), JsonPropertyName("number")]
        public required int? Number { get; init; }

        /// <summary>
        /// Phase name
        /// </summary>
        [DataMember(Name = "phaseName"), JsonPropertyName("phaseName")]
        public required string PhaseName { get; init; }
        /// <summary>
        /// The pool number for the match within the phase (if the phase has pools).
        /// </summary>
        [DataMember(Name = "poolNumber"), JsonPropertyName("poolNumber")]
        public required int? PoolNumber { get; init; }

        /// <summary>
        /// Match round description
        /// </summary>
        [DataMember(Name = "roundDescription"), JsonPropertyName("roundDescription")]
        public required string RoundDescription { get; init; }

        /// <summary>
        /// Match round number.
        /// <para>This is a string field, rather an int field, since a hyphen (-) can be used to indicate the range of round numbers.
        /// In the case of a playoff, the round number corresponds to the actual playoff round.
        /// E.g.</para>
        /// <para>1-2: First and second round</para>
        /// <para>1-Final: Final playoff match</para>
        /// </summary>
        [DataMember(Name = "roundNumber"), JsonPropertyName("roundNumber")]
        public required string RoundNumber { get; init; }

        /// <summary>
        /// Match type: SCHEDULED, EXHIBITION, 3RD_PLACE, SEMI_FINAL, QUARTER_FINAL, FINAL
        /// </summary>
        [DataMember(Name = "type"), JsonPropertyName("type")]
        public required string Type { get; init; }

        /// <summary>
        /// Match status: UPCOMING, PLAYED, CANCELLED, POSTPONED, TO_BE_RESCHEDULED.
        /// </summary>
        [DataMember(Name = "status"), JsonPropertyName("status")]
        public required string Status { get; init; }

        /// <summary>
        /// The hash-tag to use in a tweet to reference the match
        /// </summary>
        [DataMember(Name = "twitterHashtag"), JsonPropertyName("twitterHashtag")]
        public required string TwitterHashtag { get; init; }

        /// <summary>
        /// Is this match played at a neutral venue
        /// </summary>
        [DataMember(Name = "isAtNeutralVenue"), JsonPropertyName("isAtNeutralVenue")]
        public required bool? IsAtNeutralVenue { get; init; }

        /// <summary>
        /// Is this match a conference game
        /// </summary>
        [DataMember(Name = "isConferenceGame"), JsonPropertyName("isConferenceGame")]
        public required bool? IsConferenceGame { get; init; }

        /// <summary>
        /// Court type.
        /// <para>INDOORS or OUTDOORS</para>
        /// </summary>
        [DataMember(Name = "courtType"), JsonPropertyName("courtType")]
        public required string CourtType { get; init; }

        /// <summary>
        /// Competitors
        /// </summary>
        [DataMember(Name = "competitors"), JsonPropertyName("competitors")]
        public required ScheduledMatchCompetitorDto[] Competitors { get; init; } = [];
    }
}
