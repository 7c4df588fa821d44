/*
 * Holds the game-format settings a report reads: the number and length of halves, the extra-time
 * and shootout options, players on the field, and the break, sin-bin and warm-up durations.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;

public sealed class Rules
{
    public int NumberOfHalves { get; set; }
    public TimeSpan HalfLength { get; set; }
    public TimeSpan ExtraTimeHalfLength { get; set; }
    public bool CanGameGoToExtraTime { get; set; }
    public bool CanUsePenaltyShootOuts { get; set; }
    public int NumberOfPlayersOnField { get; set; }
    public TimeSpan HalfTimeBreakLength { get; set; }
    public TimeSpan SinBinTime { get; set; }
    public TimeSpan WarmupTime { get; set; }
    public string EfficiencyFormula { get; set; } = null!;
}
