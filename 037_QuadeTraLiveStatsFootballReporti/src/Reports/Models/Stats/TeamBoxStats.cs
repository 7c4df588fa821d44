/*
 * A team's box score: totals for goals, shots, penalties, fouls, cards, own goals and offsides,
 * with team-only saves and fouls beside them and one PlayerStats row per player.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

public sealed class TeamBoxStats
{
    public TeamBoxStats()
    {
        // Player rows start as an empty array, never null.
        PlayersStats = Array.Empty<PlayerStats>();
    }

    public int TotalGoals { get; set; }
    
    public int Assists { get; set; }
    
    public int Goals { get; set; }
    
    public int GoalsAgainst { get; set; }
    
    public int TotalShots { get; set; }
    
    public int ShotOnGoal { get; set; }
    
    public int PenaltyKicks { get; set; }
    
    public int PenaltyGoals { get; set; }
    
    public int FoulsCommitted { get; set; }
    
    public int TeamSaves { get; set; }
    
    /// <summary>
    /// Kept apart from FoulsCommitted, which also exists on PlayerStats.
    /// </summary>
    public int TeamFoulsCommitted { get; set; }
    
    public int FoulsSuffered { get; set; }
    
    public int YellowCards { get; set; }
    
    public int RedCards { get; set; }
    
    public int TwoYellowsForRedCard { get; set; }
    
    public int OwnGoalsFor { get; set; }
    
    public int Offsides { get; set; }

    public PlayerStats[] PlayersStats { get; set; }
}
