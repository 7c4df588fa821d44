/*
 * Holds one team's running score: the latest total, the total for each of the four periods, one
 * entry per overtime, and the per-point cells.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Points;

public sealed class Score
{
    public int LastScore { get; set; }

    public int? FirstPeriodScore { get; set; }

    public int? SecondPeriodScore { get; set; }

    public int? ThirdPeriodScore { get; set; }

    public int? FourthPeriodScore { get; set; }

    public PointCell[] PointCells { get; set; } = [];

    public List<int> OvertimesScore { get; set; } = [];
}
