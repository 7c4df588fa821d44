using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;


namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

/// <summary>
/// A special data structure to store information about scored and missed shots in a certain area of a basketball court. The structure tracks total number of shots attempted and shots made in the defined area. 
/// Shots are added using AddShot() method and the success percentage is exposed by the Percentage property.
/// </summary>
public class AreaInfo
{
    /// <summary>
    /// The court area.
    /// </summary>
    public CourtAreaDto Area { get; }

    /// <summary>
    /// The shots attempted.
    /// </summary>
    public int ShotsAttempted { get; private set; }

    /// <summary>
    /// The shots made.
    /// </summary>
    public int ShotsMade { get; private set; }

    /// <summary>
    /// Returns the shot success rate as an integer percentage.
    /// </summary>
    public int Percentage => Convert.ToInt32((ShotsAttempted == 0) ? 0 : (double)ShotsMade / (double)ShotsAttempted * 100);

    /// <summary>
    /// Initializes the structure for the specified court area.
    /// </summary>
    /// <param name="area">The court area to track.</param>
    public AreaInfo(CourtAreaDto area)
    {
        // The area is fixed for the life of the instance; all counting is keyed to it.
        Area = area;
    }

    /// <summary>
    /// Increments total attempted shots count for the specified court area, if it is made, it also updates the total made count.
    /// </summary>
    /// <param name="shot">The shot to add; shots from other areas are ignored.</param>
    public void AddShot(ShotInfo shot)
    {
        // Shots from other areas are ignored, so the counts never mix areas even if a caller
        // passes every shot to every instance.
        if (shot.Location.Area != Area)
            return;
        ShotsAttempted++;
        // Every shot in the area counts as an attempt; only made shots also raise ShotsMade.
        if (shot.IsMade)
            ShotsMade++;
    }
} // end class AreaInfo
