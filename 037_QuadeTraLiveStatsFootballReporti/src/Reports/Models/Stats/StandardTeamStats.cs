/*
 * Team totals for attempts, saves, set pieces, fouls, cards, possession and ball-in-play time,
 * plus the possession split over four pitch zones.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

public sealed class StandardTeamStats
{
    public StandardTeamStats()
    {
        // Zone possession starts at zero in every zone, never null.
        BallPossession = new ZonesBallPossession();
    }

    public int Attempts { get; set; }
    
    public int AttemptsOnTarget { get; set; }
    
    public int Saves { get; set; }
    
    public int Corners { get; set; }
    
    public int Offsides { get; set; }
    
    public int FoulsCommitted { get; set; }
    
    public int FoulsSuffered { get; set; }
    
    public int YellowCards { get; set; }
    
    public int SecondYellowCards { get; set; }
    
    public int RedCards { get; set; }
    
    /// <summary>
    /// A whole-number percentage.
    /// </summary>
    public int PossessionPercentage { get; set; }
    
    public TimeSpan BallInPlay { get; set; }
    
    public TimeSpan TotalBallInPlay { get; set; }
    
    public ZonesBallPossession BallPossession { get; init; }
}
