using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model
{
    /// <summary>
    /// Represents implementation of ScoreboardModelBase for Basketball sport
    /// </summary>
    public class BasketballScoreboardModel : ScoreboardModelBase
    {
        /// <summary>
        /// Represents Current Period Number
        /// </summary>
        public int PeriodNumber { get; }

        /// <summary>
        /// Represents Home Team Score.
        /// </summary>
        public int HomeTeamScore { get; }

        /// <summary>
        /// Represents Away Team Score.
        /// </summary>
        public int AwayTeamScore { get; }

        /// <summary>
        /// Creates a new instance of BasketballScoreboardModel.
        /// </summary>
        public BasketballScoreboardModel(int periodNumber, int homeTeamScore, int awayTeamScore, TimeSpan clock, bool? isClockRunning,
                                         bool? isShotClockRunning) : base(clock, isClockRunning, isShotClockRunning)
        {
            // The values are stored as given, with no range checks.
            PeriodNumber = periodNumber;
            HomeTeamScore = homeTeamScore;
            AwayTeamScore = awayTeamScore;
        }
    }
}
