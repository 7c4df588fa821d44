/*
 * V1 match details: id, name, number, scheduling, venue and conference flags, and phase name.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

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
    /// The scheduled time is kept twice, as given and in UTC; both are nullable and set
    /// independently.
    /// </summary>
    [DataMember(Name = "scheduledTime")]
    public DateTime? ScheduledTime { get; set; }

    [DataMember(Name = "scheduledTimeUtc")]
    public DateTime? ScheduledTimeUtc { get; set; }

    /// <summary>
    /// Non-nullable flags start as false when unset.
    /// </summary>
    [DataMember(Name = "atNeutralVenue")]
    public bool AtNeutralVenue { get; set; }

    [DataMember(Name = "inConference")]
    public bool InConference { get; set; }

    [DataMember(Name = "phaseName")]
    public string PhaseName { get; set; }
}
