/*
 * Counts attempts and makes for one court area and rounds the make rate to a whole percent.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.ShotReports
{
    public class AreaInfo
    {
        public CourtAreaDto Area { get; }
        public int ShotsAttempted { get; private set; }
        public int ShotsMade { get; private set; }
        public int Percentage
        {
            get
            {
                // Convert.ToInt32 rounds halves to even: 1 of 8 is 12.5 and gives 12, while 3 of 8
                // gives 38. No attempts gives 0.
                return System.Convert.ToInt32(ShotsAttempted == 0 ? 0 : (double) ShotsMade / (double) ShotsAttempted * 100);
            }
        }

        public AreaInfo(CourtAreaDto area)
        {
            Area = area;
        }

        public void AddShot(ShotInfo shot)
        {
            // Shots from other areas are ignored. The shot must have a Location.
            if (shot.Location.Area != Area)
            {
                return;
            }

            this.ShotsAttempted++;


            if (shot.IsMade)
            {
                this.ShotsMade++;
            }
        }
    }

}
