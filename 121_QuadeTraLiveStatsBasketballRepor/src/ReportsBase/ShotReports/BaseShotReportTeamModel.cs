using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

/// <summary>
/// Base model for the shot report along with the statistics based on the scored and missed shots throughout the game.
/// </summary>
public class BaseShotReportTeamModel
{
    /// <summary>
    /// Total number of field goals made.
    /// </summary>
    public int FieldGoalsMade { get; set; }

    /// <summary>
    /// Total number of field goals attempted.
    /// </summary>
    public int FieldGoalsAttempted { get; set; }

    /// <summary>
    /// Success percent of field goals made.
    /// </summary>
    public int FieldGoalsPercentage => GetPercentage(FieldGoalsMade, FieldGoalsAttempted);

    /// <summary>
    /// Total number of two point baskets made.
    /// </summary>
    public int TwoPointersMade { get; set; }

    /// <summary>
    /// Total number of two point baskets attempted. 
    /// </summary>
    public int TwoPointersAttempted { get; set; }

    /// <summary>
    /// Success percent of two point baskets made.
    /// </summary>
    public int TwoPointersPercentage => GetPercentage(TwoPointersMade, TwoPointersAttempted);

    /// <summary>
    /// Total number of three point baskets made.
    /// </summary>
    public int ThreePointersMade { get; set; }

    /// <summary>
    /// Total number of three point baskets attempted.
    /// </summary>
    public int ThreePointersAttempted { get; set; }

    /// <summary>
    /// Success percent of three point baskets made.
    /// </summary>
    public int ThreePointersPercentage => GetPercentage(ThreePointersMade, ThreePointersAttempted);

    /// <summary>
    /// Total number of free throws made.
    /// </summary>
    public int FreeThrowsMade { get; set; }

    /// <summary>
    /// Total number of free throws attempted.
    /// </summary>
    public int FreeThrowsAttempted { get; set; }

    /// <summary>
    /// Success percent of free throws made.
    /// </summary>
    public int FreeThrowsPercentage => GetPercentage(FreeThrowsMade, FreeThrowsAttempted);

    /// <summary>
    /// Initialize the model based on the shot attempts and made shot attempts.
    /// </summary>
    /// <param name="shotsCollection">All shot attempts to count.</param>
    protected BaseShotReportTeamModel(IEnumerable<ShotInfo> shotsCollection)
    {
        // The input is materialised once, so a lazy sequence is enumerated only a single time.
        ShotInfo[] shots = shotsCollection.ToArray();
        // A shot with no location is treated as a free throw and every located shot as a field
        // goal, so the two groups split the input with no overlap.
        List<ShotInfo> fieldGoals = shots.Where(s => s.Location is not null).ToList();
        List<ShotInfo> freeThrows = shots.Where(s => s.Location is null).ToList();
        // A field goal whose ScoringPoints is neither Two nor Three still counts toward the field
        // goal totals but toward neither the two-point nor the three-point figures.
        List<ShotInfo> twoPointers = fieldGoals.Where(fg => fg.Location.ScoringPoints == ScoringPointsDto.Two).ToList();
        List<ShotInfo> threePointers = fieldGoals.Where(fg => fg.Location.ScoringPoints == ScoringPointsDto.Three).ToList();

        FieldGoalsMade = fieldGoals.Count(fg => fg.IsMade);
        FieldGoalsAttempted = fieldGoals.Count;

        TwoPointersMade = twoPointers.Count(tp => tp.IsMade);
        TwoPointersAttempted = twoPointers.Count;

        ThreePointersMade = threePointers.Count(tp => tp.IsMade);
        ThreePointersAttempted = threePointers.Count;

        FreeThrowsMade = freeThrows.Count(ft => ft.IsMade);
        FreeThrowsAttempted = freeThrows.Count;
    }

    /// <summary>
    /// Returns a whole-number percentage, and 0 when nothing was attempted, which avoids dividing
    /// by zero.
    /// </summary>
    private static int GetPercentage(int made, int attempted)
    {
        if (attempted == 0)
            return 0;
        // Math.Round rounds halves to even. For example 2 of 3 gives 66.67, shown as 67, and 1 of
        // 8 gives 12.5, shown as 12.
        return (int)Math.Round((double)made / attempted * 100);
    }
} // end class BaseShotReportTeamModel
