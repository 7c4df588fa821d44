/*
 * Sums a team's time of possession per quarter over regular periods only; the total is the sum of
 * the four quarters.
 */
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models.TotalStatistics
{
    public class TotalTimeOfPossessionStatistics
    {
        public TimeSpan FirstQuarterTimeOfPossession { get; set; }

        public TimeSpan SecondQuarterTimeOfPossession { get; set; }

        public TimeSpan ThirdQuarterTimeOfPossession { get; set; }

        public TimeSpan FourthQuarterTimeOfPossession { get; set; }

        public TimeSpan TotalTimeOfPossession => FirstQuarterTimeOfPossession
                                                 + SecondQuarterTimeOfPossession
                                                 + ThirdQuarterTimeOfPossession
                                                 + FourthQuarterTimeOfPossession;

        public void AppendStatistics(TimeOfPossession timeOfPossession)
        {
            // Possessions in periods that are not regular are dropped, so they never reach
            // TotalTimeOfPossession.
            if (!timeOfPossession.Period.IsRegular())
            {
                return;
            }

            // A regular period numbered outside 1 to 4 is also ignored. For example, first-quarter
            // possessions of 3:00 and 4:30 leave FirstQuarterTimeOfPossession at 7:30.
            switch (timeOfPossession.Period.Number)
            {
                case 1:
                    FirstQuarterTimeOfPossession += timeOfPossession.Time;
                    break;
                case 2:
                    SecondQuarterTimeOfPossession += timeOfPossession.Time;
                    break;
                case 3:
                    ThirdQuarterTimeOfPossession += timeOfPossession.Time;
                    break;
                case 4:
                    FourthQuarterTimeOfPossession += timeOfPossession.Time;
                    break;
            }
        }
    }
}
