/*
 * The match itself in pre-game data. Every scalar is nullable, so a document that leaves a field
 * out deserializes to null rather than to zero or false.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Match
    {
        [DataMember(Name = "matchId")] public EntityId MatchId { get; set; }
        [DataMember(Name = "name")] public string Name { get; set; }
        [DataMember(Name = "number")] public int? Number { get; set; }
        [DataMember(Name = "scheduledTimeUtc")] public DateTime? ScheduledTimeUtc { get; set; }
        [DataMember(Name = "atNeutralVenue")] public bool? AtNeutralVenue { get; set; }
        [DataMember(Name = "inConference")] public bool? InConference { get; set; }
        [DataMember(Name = "gsId")] public int? GsId { get; set; }
    }
}
