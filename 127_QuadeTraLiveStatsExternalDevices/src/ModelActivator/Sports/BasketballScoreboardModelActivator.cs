/*
 * Builds a basketball model from a ZalviMex message, using the shared clock helpers plus a
 * shot-clock flag at character 118 and a period and two scores read at fixed positions.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator.Sports
{
    public class BasketballScoreboardModelActivator : ScoreboardModelActivator<BasketballScoreboardModel>
    {
        public override BasketballScoreboardModel CreateInstance(string scoreboardInput)
        {
            // These three calls validate lengths above 116, 117 and 118 in turn, so a message that
            // passes them is long enough for the substrings below.
            var isClockRunning = ParseIsClockRunning(scoreboardInput);
            var clock = ParseClock(scoreboardInput);
            var isShotClockRunning = ParseIsShotClockRunning(scoreboardInput);

            // TryParse leaves 0 when the text fails to parse, so a blank period or score becomes
            // 0. The period is one character at 29; each score is three characters, home at 10-12
            // and away at 13-15.
            int.TryParse(scoreboardInput.Substring(29, 1), out var periodNumber);
            int.TryParse(scoreboardInput.Substring(10, 3), out var homeScore);
            int.TryParse(scoreboardInput.Substring(13, 3), out var awayScore);

            return new BasketballScoreboardModel(periodNumber, homeScore, awayScore, clock, isClockRunning,
                isShotClockRunning);
        }

        /// <summary>
        /// Returns null for a NUL or a space, meaning the message has no shot-clock state. Unlike
        /// ParseIsClockRunning, the match is case-sensitive, so 'r' throws.
        /// </summary>
        private static bool? ParseIsShotClockRunning(string input)
        {
            const string propName = "IsShotClockRunning";
            const short characterPosition = 118;

            ValidateInputLength(input, propName, characterPosition);

            if (input[characterPosition] == '\0' || input[characterPosition] == ' ')
            {
                return null;
            }

            bool isShotClockRunning;
            switch (input[characterPosition])
            {
                case 'R':
                    isShotClockRunning = true;
                    break;
                case 'S':
                    isShotClockRunning = false;
                    break;
                default:
                    throw new ModelValidationException(
                        $"Invalid ZalviMex message. Clock status value is invalid. Couldn't parse {propName}");
            }

            return isShotClockRunning;
        }
    }
}
