/*
 * Counts attempts and makes for one court area and reports them as a whole-number percentage; a
 * shot from any other area is ignored, so callers can pass shots unfiltered as long as each has a
 * Location.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.ShotReports
{
    public class AreaInfo
    {
        public CourtAreaDto Area { get; }

        public int ShotsAttempted { get; private set; }

        public int ShotsMade { get; private set; }

        /// <summary>
        /// Rounds to the nearest integer, e.g. 1 made of 3 attempted gives 33.33, reported as 33;
        /// no attempts gives 0.
        /// </summary>
        public int Percentage => Convert.ToInt32(ShotsAttempted == 0 ? 0d : ((double)ShotsMade / ShotsAttempted) * 100d); //0-100 Int32

        public AreaInfo(CourtAreaDto area)
        {
            Area = area;
        }

        public void AddShot(ShotInfo shot)
        {
            if (shot.Location.Area != Area)
            {
                return;
            }

            ShotsAttempted++;
            if (shot.IsMade)
            {
                ShotsMade++;
            }
        }
    }
}
