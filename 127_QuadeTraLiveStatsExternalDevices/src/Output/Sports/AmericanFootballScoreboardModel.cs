/*
 * Immutable American football snapshot with two team scores. Its constructor always passes null
 * for the shot-clock flag, so IsShotClockRunning is always null.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports
{
    public class AmericanFootballScoreboardModel : ScoreboardModelBase
    {
        public int TeamOneScore { get; }
        public int TeamTwoScore { get; }

        public AmericanFootballScoreboardModel(int teamOneScore, int teamTwoScore, TimeSpan clock, bool? isClockRunning)
            : base(clock, isClockRunning, null)
        {
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
        }
    }
}
