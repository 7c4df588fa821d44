/*
 * Builds an American football model from a ZalviMex message: the clock, its running flag and two
 * team scores of two characters each at fixed positions. ParseClock runs first and demands at
 * least 118 characters, so the later score reads at 11-12 and 14-15 stay within range.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator.Sports
{
    public sealed class AmericanFootballScoreboardModelActivator : ScoreboardModelActivator<AmericanFootballScoreboardModel>
    {
        private const int TeamOneScorePosition = 11;
        private const int TeamTwoScorePosition = 14;

        public override AmericanFootballScoreboardModel CreateInstance(string scoreboardInput)
        {
            var clock = ParseClock(scoreboardInput);
            var teamOneRunsScored = ParseTeamScore(scoreboardInput, TeamOneScorePosition);
            var teamTwoRunsScored = ParseTeamScore(scoreboardInput, TeamTwoScorePosition);
            var isClockRunning = ParseIsClockRunning(scoreboardInput);

            return new AmericanFootballScoreboardModel(teamOneRunsScored, teamTwoRunsScored, clock, isClockRunning);
        }

        /// <summary>
        /// An unparseable score such as "  " or "--" becomes 0, while "07" at positions 11-12 gives
        /// 7.
        /// </summary>
        private static int ParseTeamScore(string input, short position)
        {
            const string propName = "Team score at {0} position";
            ValidateInputLength(input, string.Format(propName, position), position);

            return !int.TryParse(input.Substring(position, 2), out var val)
                ? 0
                : val;
        }
    }
}
