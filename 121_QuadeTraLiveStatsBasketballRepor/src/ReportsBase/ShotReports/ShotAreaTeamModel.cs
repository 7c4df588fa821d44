using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

/// <summary>
/// Represents the shot statistics of a team together with the field goals grouped by court area.
/// </summary>
public class ShotAreaTeamModel : BaseShotReportTeamModel
{
    /// <summary>
    /// Holds one entry per court area, in the order each area first appears among the shots.
    /// </summary>
    public IEnumerable<AreaInfo> AreaInfos { get; }
    /// <summary>
    /// The constructor that initializes the shots, statistics and areas of the shots.
    /// </summary>
    /// <param name="shotsCollection">List of shots attempted.</param>
    public ShotAreaTeamModel(ShotInfo[] shotsCollection) : base(shotsCollection)
    {
        // Area figures count only field goals that have a player, while the inherited totals count
        // every shot. The two sets of figures can therefore differ.
        AreaInfos = CalculateAreaInfos(shotsCollection);
    }

    /// <summary>
    /// Groups the field goals that have a player by court area, creating a new AreaInfo for each area found.
    /// </summary>
    /// <param name="shots">The shots to group.</param>
    /// <returns>The area information for every court area with at least one shot.</returns>
    private static IEnumerable<AreaInfo> CalculateAreaInfos(IEnumerable<ShotInfo> shots)
    {
        // Areas are found with a linear search, which is fine for the small, fixed set of court
        // areas.
        List<AreaInfo> areaInfos = new List<AreaInfo>();
        foreach (var shot in shots)
        {
            if (shot.Location is not null)
            {
                if (shot.PlayerId is not null)
                {
                    AreaInfo info = areaInfos.FirstOrDefault(ai => ai.Area == shot.Location.Area);
                    if (info == null)
                    {
                        info = new AreaInfo(shot.Location.Area);
                        areaInfos.Add(info);
                    }

                    // The new entry's area always equals this shot's area, so AddShot always
                    // counts the shot here.
                    info.AddShot(shot);
                }
            }
        }

        return areaInfos;
    }
}
