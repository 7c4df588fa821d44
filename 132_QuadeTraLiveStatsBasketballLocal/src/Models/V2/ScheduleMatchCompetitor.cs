/*
 * One team's entry in a scheduled match: names and codes in local and international forms, its
 * score, completion status, home flag, placing and draw flag. Scores are kept as given, as a
 * primary and a secondary string, with no numeric parsing. CompletionStatus is read through
 * EnumSerializer.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class ScheduleMatchCompetitor
{
    [DataMember(Name = "teamName")]
    public string? TeamName { get; set; }

    [DataMember(Name = "shortTeamName")]
    public string? ShortTeamName { get; set; }

    [DataMember(Name = "teamCode")]
    public string? TeamCode { get; set; }

    [DataMember(Name = "teamNameInternational")]
    public string? TeamNameInternational { get; set; }

    [DataMember(Name = "teamShortNameInternational")]
    public string? TeamShortNameInternational { get; set; }

    [DataMember(Name = "teamCodeInternational")]
    public string? TeamCodeInternational { get; set; }

    [DataMember(Name = "scoreString")]
    public string? ScoreString { get; set; }

    [DataMember(Name = "scoreSecondaryString")]
    public string? ScoreSecondaryString { get; set; }

    [JsonConverter(typeof(EnumSerializer))]
    [DataMember(Name = "completionStatus")]
    public CompletionStatus? CompletionStatus { get; set; }

    [DataMember(Name = "isHomeCompetitor")]
    public bool? IsHomeCompetitor { get; set; }

    [DataMember(Name = "resultPlacing")]
    public int? ResultPlacing { get; set; }

    [DataMember(Name = "isDrawn")]
    public bool? IsDrawn { get; set; }

    [DataMember(Name = "teamNickname")]
    public string? TeamNickname { get; set; }

    [DataMember(Name = "teamNicknameInternational")]
    public string? TeamNicknameInternational { get; set; }

    /// <summary>
    /// This Id and HomeCompetitorId both start as empty Ids, so they are non-null when absent.
    /// HomeCompetitorId is a separate key from the IsHomeCompetitor flag.
    /// </summary>
    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();

    [DataMember(Name = "homeCompetitorId")]
    public Id HomeCompetitorId { get; set; } = new();
}
