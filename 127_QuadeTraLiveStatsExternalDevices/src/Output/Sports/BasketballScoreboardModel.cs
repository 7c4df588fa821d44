/*
 * Immutable basketball snapshot: a period number and home and away scores on top of the base clock
 * fields, including a shot-clock flag that is null when the message carries no shot-clock state.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports
{
    public class BasketballScoreboardModel : ScoreboardModelBase
    {
        public int PeriodNumber { get; }
        public int HomeTeamScore { get; }
        public int AwayTeamScore { get; }

        public BasketballScoreboardModel(int periodNumber, int homeTeamScore, int awayTeamScore, TimeSpan clock,
            bool? isClockRunning, bool? isShotClockRunning)
            : base(clock, isClockRunning, isShotClockRunning)
        {
            PeriodNumber = periodNumber;
            HomeTeamScore = homeTeamScore;
            AwayTeamScore = awayTeamScore;
        }
    }
}
