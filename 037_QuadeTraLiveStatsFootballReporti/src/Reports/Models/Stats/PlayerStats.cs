/*
 * One player's box-score line: playing time, goalkeeping figures, scoring, shots, penalties, fouls
 * and cards.
 */
using System;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

public sealed class PlayerStats
{
    public Player Player { get; init; } = null!;
    public int PlayingMinutes { get; set; }
    /// <summary>
    /// Goalkeeper time is a TimeSpan, while PlayingMinutes is a whole-minute count.
    /// </summary>
    public TimeSpan PlayingMinutesAsGoalKeeper { get; set; }
    /// <summary>
    /// A single char that defaults to '\0' when not set.
    /// </summary>
    public char GoalkeeperDecision { get; set; }
    public int ScoredGoals { get; set; }
    public int Goals { get; set; }
    public int GoalsAgainst { get; set; }
    public int Saves { get; set; }
    public int Assists { get; set; }
    public int TotalShots { get; set; }
    public int ShotOnGoal { get; set; }
    public int PenaltyKicks { get; set; }
    public int PenaltyGoals { get; set; }
    public int FoulsCommitted { get; set; }
    public int FoulsSuffered { get; set; }
    public int YellowCards { get; set; }
    /// <summary>
    /// Counted apart from RedCards and YellowCards.
    /// </summary>
    public int TwoYellowsForRedCard { get; set; }
    public int RedCards { get; set; }
}
