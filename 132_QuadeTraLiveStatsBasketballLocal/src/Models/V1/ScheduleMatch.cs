/*
 * One scheduled fixture as read from JSON, with each property bound to the camel-case key in its
 * DataMember Name. Enum fields go through EnumSerializer, so an unrecognized type or status
 * becomes null instead of failing the read.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class ScheduleMatch
{
    [DataMember(Name="matchId")]
    public int MatchId { get; set; }

    [DataMember(Name="matchNumber")]
    public int? MatchNumber { get; set; }

    /// <summary>
    /// Both match times stay raw strings; nothing here parses them or checks their format.
    /// </summary>
    [DataMember(Name="matchTime")]
    public string MatchTime { get; set; }

    [DataMember(Name="matchTimeUTC")]
    public string MatchTimeUtc { get; set; }

    [DataMember(Name="matchType")]
    [JsonConverter(typeof(EnumSerializer))]
    public MatchType? MatchType { get; set; }

    [DataMember(Name="matchStatus")]
    [JsonConverter(typeof(EnumSerializer))]
    public MatchStatus? MatchStatus { get; set; }

    [DataMember(Name="matchName")]
    public string MatchName { get; set; }

    [DataMember(Name="poolNumber")]
    public int? PoolNumber { get; set; }

    [DataMember(Name="phaseName")]
    public string PhaseName { get; set; }

    [DataMember(Name="roundNumber")]
    public string RoundNumber { get; set; }

    [DataMember(Name="roundDescription")]
    public string RoundDescription { get; set; }

    /// <summary>
    /// Nullable, so a missing venue id reads as null rather than zero.
    /// </summary>
    [DataMember(Name="venueId")]
    public int? VenueId { get; set; }

    [DataMember(Name="venueName")]
    public string VenueName { get; set; }

    /// <summary>
    /// Competitor entries, each a ScheduleMatchCompetitor; null when the key is absent.
    /// </summary>
    [DataMember(Name="competitors")]
    public ScheduleMatchCompetitor[] Competitors { get; set; }
}
