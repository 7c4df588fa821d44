/*
 * One entry in the game setup's schedule, with its number, name, times, phase, round, type,
 * status, venue and competitors. It overlaps Match but differs from it in several ways. The times
 * carry no converter, so they use the serializer's default date handling. CourtType is a plain
 * string. The number is an int with no game-number fallback, and the venue is an optional Id plus
 * a separate name.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class ScheduleMatch
{
    [DataMember(Name = "matchNumber")]
    public int? MatchNumber { get; set; }

    [DataMember(Name = "matchName")]
    public string? MatchName { get; set; }

    [DataMember(Name = "matchTime")]
    public DateTime? MatchTime { get; set; }

    [DataMember(Name = "matchTimeUTC")]
    public DateTime? MatchTimeUtc { get; set; }

    [DataMember(Name = "phaseName")]
    public string? PhaseName { get; set; }

    [DataMember(Name = "poolNumber")]
    public int? PoolNumber { get; set; }

    [DataMember(Name = "roundDescription")]
    public string? RoundDescription { get; set; }

    [DataMember(Name = "roundNumber")]
    public string? RoundNumber { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "matchType")]
    public MatchType? MatchType { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "matchStatus")]
    public MatchStatus? MatchStatus { get; set; }

    [DataMember(Name = "venueId")]
    public Id? VenueId { get; set; }

    [DataMember(Name = "venueName")]
    public string? VenueName { get; set; }

    /// <summary>
    /// Nullable, unlike the arrays in GameSetup, so an absent competitors key leaves null rather
    /// than an empty array.
    /// </summary>
    [DataMember(Name = "competitors")]
    public ScheduleMatchCompetitor[]? Competitors { get; set; }

    [DataMember(Name = "twitterHashtag")]
    public string? TwitterHashtag { get; set; }

    /// <summary>
    /// The keys here are isAtNeutralVenue and isConferenceGame, while Match uses atNeutralVenue and
    /// inConference.
    /// </summary>
    [DataMember(Name = "isAtNeutralVenue")]
    public bool? IsAtNeutralVenue { get; set; }

    [DataMember(Name = "isConferenceGame")]
    public bool? IsConferenceGame { get; set; }

    [DataMember(Name = "courtType")]
    public string? CourtType { get; set; }

    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();
}
