/*
 * Immutable basketball snapshot. Period and both team scores are stored here, while the clock
 * value and the two running flags go to ScoreboardModelBase. A null shot clock flag means the
 * message carried none.
 */
using System;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports
{
    public class BasketballScoreboardModel : ScoreboardModelBase
    {
        public int PeriodNumber { get; }

        public int HomeTeamScore { get; }

        public int AwayTeamScore { get; }

        public BasketballScoreboardModel(int periodNumber, int homeTeamScore, int awayTeamScore, TimeSpan clock, bool? isClockRunning, bool? isShotClockRunning)
            : base(clock, isClockRunning, isShotClockRunning)
        {
            PeriodNumber = periodNumber;
            HomeTeamScore = homeTeamScore;
            AwayTeamScore = awayTeamScore;
        }
    }
}
