using System;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.AltavanGameEvents;

/// <summary>
/// A scoring entry on the ALTAVAN report; the name and team code properties give null when their
/// source is missing.
/// </summary>
public sealed class ScoringEvent
{
    public int Number { get; set; }
    public Player? ScoredBy { get; init; }
    public Player? AssistedBy { get; init; }
    public Player? SecondAssistedBy { get; init; }
    public Team? Team { get; init; }
    public TimeSpan Time { get; set; }
    public bool IsOwnGoal { get; set; }
    public bool IsPenaltyGoal { get; set; }
    public string? Description { get; set; }
    public string? ScorerFullName => ScoredBy?.FullName;
    public int? GoalsPerSeason { get; set; }
    public string? TeamShortCode => Team?.ShortTeamCode;
    public string? AssistedByFullName => AssistedBy?.FullName;
    public string? SecondAssistedByFullName => SecondAssistedBy?.FullName;
}
