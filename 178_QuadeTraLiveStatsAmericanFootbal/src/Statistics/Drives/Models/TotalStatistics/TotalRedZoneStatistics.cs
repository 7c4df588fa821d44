/*
 * Team-wide red zone totals built by adding one drive record at a time.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models.TotalStatistics
{
    public class TotalRedZoneStatistics
    {
        public int Chances { get; set; }
        
        public int ScoringDrives { get; set; }

        public int Touchdowns { get; set; }

        public int PassingTouchdowns { get; set; }

        public int RushingTouchdowns { get; set; }
        
        public int FieldGoals { get; set; }

        public int PointsScored { get; set; }

        public int DrivesEndingOnFieldGoalMissed { get; set; }

        public int DrivesEndingOnDowns { get; set; }

        public int DrivesEndingOnInterception { get; set; }

        public int DrivesEndingOnFumble { get; set; }

        public int DrivesEndingOnEndOfHalf { get; set; }

        public int DrivesEndingOnEndOfGame { get; set; }

        /// <summary>
        /// Each flag feeds its own counter independently. For example, a record with InRedZone,
        /// Scored, Touchdown and RushingTouchdown set and ScoreDelta 7 adds 1 to Chances,
        /// ScoringDrives, Touchdowns and RushingTouchdowns, and adds 7 to PointsScored.
        /// </summary>
        public void AppendStatistics(RedZoneStatistics redZoneStats)
        {
            // Points are added even when InRedZone is false, so PointsScored can include records
            // that do not count as chances.
            PointsScored += redZoneStats.ScoreDelta;
            if (redZoneStats.InRedZone)
            {
                Chances++;
            }

            if (redZoneStats.Scored)
            {
                ScoringDrives++;
            }

            if (redZoneStats.Touchdown)
            {
                Touchdowns++;
            }

            if (redZoneStats.RushingTouchdown)
            {
                RushingTouchdowns++;
            }

            if (redZoneStats.PassingTouchdown)
            {
                PassingTouchdowns++;
            }

            if (redZoneStats.FieldGoal)
            {
                FieldGoals++;
            }
            // An EndType that matches no case, including null, adds to no end counter.
            switch (redZoneStats.EndType)
            {
                case RedZoneDriveEndType.FieldGoalMissed:
                    DrivesEndingOnFieldGoalMissed++;
                    break;
                case RedZoneDriveEndType.Downs:
                    DrivesEndingOnDowns++;
                    break;
                case RedZoneDriveEndType.Interception:
                    DrivesEndingOnInterception++;
                    break;
                case RedZoneDriveEndType.Fumble:
                    DrivesEndingOnFumble++;
                    break;
                case RedZoneDriveEndType.EndOfHalf:
                    DrivesEndingOnEndOfHalf++;
                    break;
                case RedZoneDriveEndType.EndOfGame:
                    DrivesEndingOnEndOfGame++;
                    break;
            }
        }
    }
}
