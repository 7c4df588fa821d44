/*
 * Describes one fixture inside a report, with its statisticians; only FixtureId is required.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ErrorReporting.DataContracts;

[DataContract]
public sealed class FixtureData
{
    [DataMember(Name = "fixtureId")]
    public required string? FixtureId { get; set; }

    [DataMember(Name = "matchId")]
    public string? MatchId { get; set; }

    [DataMember(Name = "isOpen")]
    public bool IsOpen { get; set; }

    [DataMember(Name = "isPostGameEdit")]
    public bool IsPostGameEdit { get; set; }

    [DataMember(Name = "scheduledDate")]
    public DateTime? ScheduledDate { get; set; }

    /// <summary>
    /// Defaults to an empty array, so a fixture built without statisticians still carries an empty
    /// list.
    /// </summary>
    [DataMember(Name = "statisticianDetails")]
    public StatisticianData[] StatisticianData { get; set; } = [];
}
