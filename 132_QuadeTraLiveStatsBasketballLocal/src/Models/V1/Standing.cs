/*
 * One team's row in a standings table for a round, pool and phase: names, position and win-loss
 * record. MatchType goes through EnumSerializer, so unknown text becomes null; the other numbers
 * are non-nullable and read as zero if absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public class Standing
{
    [DataMember(Name="teamName")]
    public string TeamName { get; set; }

    /// <summary>
    /// Binds to the teamNickname key; the JSON uses the Name given here, not the property spelling.
    /// </summary>
    [DataMember(Name="teamNickname")]
    public string TeamNickame { get; set; }

    [DataMember(Name="teamCode")]
    public string TeamCode { get; set; }

    [DataMember(Name="teamNameInternational")]
    public string TeamNameInternational { get; set; }

    [DataMember(Name="teamNicknameInternational")]
    public string TeamNicknameInternational { get; set; }

    [DataMember(Name="teamCodeInternational")]
    public string TeamCodeInternational { get; set; }

    [DataMember(Name="competitorId")]
    public int CompetitorId { get; set; }

    [DataMember(Name="roundNumber")]
    public string RoundNumber { get; set; }

    [DataMember(Name="matchType")]
    [JsonConverter(typeof(EnumSerializer))]
    public MatchType? MatchType { get; set; }

    /// <summary>
    /// Unlike ScheduleMatch.PoolNumber, this is not nullable, so a missing pool reads as zero.
    /// </summary>
    [DataMember(Name="poolNumber")]
    public int PoolNumber { get; set; }

    [DataMember(Name="phaseName")]
    public string PhaseName { get; set; }

    [DataMember(Name="position")]
    public int Position { get; set; }

    [DataMember(Name="played")]
    public int Played { get; set; }

    [DataMember(Name="won")]
    public int Won { get; set; }

    [DataMember(Name="lost")]
    public int Lost { get; set; }

    [DataMember(Name="drawn")]
    public int Drawn { get; set; }

    /// <summary>
    /// A double, so fractional standing points are kept.
    /// </summary>
    [DataMember(Name="standingPoints")]
    public double StandingPoints { get; set; }
}
