/*
 * One team's entry within a scheduled match: identity, names in local and international forms, and
 * its result. Most optional values are nullable, so absent keys read as null; TeamId is a plain
 * int and reads as zero when missing.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class ScheduleMatchCompetitor
{
    [DataMember(Name="teamId")]
    public int TeamId { get; set; }
 
    /// <summary>
    /// Scores are held as strings and never parsed here.
    /// </summary>
    [DataMember(Name="scoreString")]
    public string ScoreString { get; set; }

    [DataMember(Name="scoreSecondaryString")]
    public string ScoreSecondaryString { get; set; }

    [DataMember(Name="isHomeCompetitor")]
    public bool? IsHomeCompetitor { get; set; }

    /// <summary>
    /// Unknown completion text falls back to null through EnumSerializer.
    /// </summary>
    [DataMember(Name="completionStatus")]
    [JsonConverter(typeof(EnumSerializer))]
    public CompletionStatus? CompletionStatus { get; set; }

    [DataMember(Name="resultPlacing")]
    public int? ResultPlacing { get; set; }

    /// <summary>
    /// Draw flag and placing are nullable, so unreported results stay distinct from false or zero.
    /// </summary>
    [DataMember(Name="isDrawn")]
    public bool? IsDrawn { get; set; }

    [DataMember(Name="teamName")]
    public string TeamName { get; set; }

    [DataMember(Name="teamNameInternational")]
    public string TeamNameInternational { get; set; }

    [DataMember(Name="teamCode")]
    public string TeamCode { get; set; }

    [DataMember(Name="teamCodeInternational")]
    public string TeamCodeInternational { get; set; }

    [DataMember(Name="teamNickname")]
    public string TeamNickname { get; set; }

    [DataMember(Name="teamNicknameInternational")]
    public string TeamNicknameInternational { get; set; }

    [DataMember(Name="externalId")]
    public string ExternalId { get; set; }
}
