/*
 * Details of the single match being recorded: times, naming, phase and round, type, venue flags
 * and court type, with Id non-null by default. MatchTime is read by DateTimeConverter and
 * MatchTimeUtc by UtcDateTimeConverter. The game number is backed by a field that falls back to
 * the obsolete MatchNumber.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class Match
{
    [JsonConverter(typeof(DateTimeConverter))]
    [DataMember(Name = "matchTime")]
    public DateTime? MatchTime { get; set; }

    [JsonConverter(typeof(UtcDateTimeConverter))]
    [DataMember(Name = "matchTimeUTC")]
    public DateTime? MatchTimeUtc { get; set; }

    [DataMember(Name = "matchName")]
    public string? MatchName { get; set; }

    [Obsolete("Use GameNumber instead")]
    [DataMember(Name = "matchNumber")]
    public int? MatchNumber { get; set; }

    /// <summary>
    /// Holds only a game number that was set explicitly; while it is null, the getter uses
    /// MatchNumber instead.
    /// </summary>
    private string? _gameNumber;

    [DataMember(Name = "gameNumber")]
    public string? GameNumber
    {
        // Example: JSON with matchNumber 12 and no gameNumber gives GameNumber "12". Because the
        // serializer writes through this getter, such a match is written back with both keys.
        get => _gameNumber ?? MatchNumber.ToString();
        set => _gameNumber = value;
    }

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

    [DataMember(Name = "twitterHashtag")]
    public string? TwitterHashTag { get; set; }

    [DataMember(Name = "inConference")]
    public bool? IsConferenceGame { get; set; }

    [DataMember(Name = "atNeutralVenue")]
    public bool? AtNeutralVenue { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "courtType")]
    public CourtType? CourtType { get; set; }

    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();
}
