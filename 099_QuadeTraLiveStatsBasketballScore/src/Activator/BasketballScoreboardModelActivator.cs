/*
 * Turns a fixed-position scoreboard message string into a BasketballScoreboardModel.
 * CreateInstance first runs three parsers that check the message length and read the status and
 * clock characters near index 116–118. It then reads the period number and both scores from fixed
 * offsets. Too-short or malformed status input raises ModelValidationException.
 */
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Exceptions;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using System;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Activator
{
    /// <summary>
    /// Model Activator for Basketball Sport
    /// </summary>

    public class BasketballScoreboardModelActivator : IScoreboardModelActivator<BasketballScoreboardModel>
    {
        public BasketballScoreboardModel CreateInstance(string scoreboardInput)
        {
            // These three parsers run first so that a null or short input (fewer than 119
            // characters) fails with ModelValidationException before the Substring calls below
            // could go out of range.
            var isClockRunning = ParseIsClockRunning(scoreboardInput);
            var clock = ParseClock(scoreboardInput);
            var isShotClockRunning = ParseIsShotClockRunning(scoreboardInput);

            // The period is a single character at index 29; a non-digit there makes int.Parse
            // throw rather than return a default.
            var periodNumber = int.Parse(scoreboardInput.Substring(29, 1));
            // A failed TryParse leaves the score at 0, so an unreadable score does not stop the
            // model from being built.
            int.TryParse(scoreboardInput.Substring(10, 3), out var homeTeamScore);
            int.TryParse(scoreboardInput.Substring(13, 3), out var awayTeamScore);

            return new BasketballScoreboardModel(periodNumber, homeTeamScore, awayTeamScore, clock, isClockRunning, isShotClockRunning);
        }

        private static TimeSpan ParseClock(string input)
        {
            ValidateInputLength(input, nameof(BasketballScoreboardModel.Clock), 117);

            // A ':' at index 117 marks a minutes:seconds clock; for example, characters "1234" at
            // indices 2–5 give 12:34.
            var hasMinutes = input[117] == ':';
            if (hasMinutes)
            {
                var minutes = ParseSubstringToInt(input, 2, 2);
                var seconds = ParseSubstringToInt(input, 4, 2);

                return TimeSpan.Zero.Add(TimeSpan.FromMinutes(minutes)).Add(TimeSpan.FromSeconds(seconds));
            }

            // Without the marker, indices 2–3 hold whole seconds. If index 5 is a digit, "0745"
            // gives 7.45 s in hundredths; otherwise index 4 is tenths, so "074 " gives 7.4 s.
            var wholeSeconds = ParseSubstringToInt(input, 2, 2);
            if (char.IsDigit(input[5]))
            {
                var hundredths = ParseSubstringToInt(input, 4, 2);
                return TimeSpan.Zero.Add(TimeSpan.FromSeconds(wholeSeconds)).Add(TimeSpan.FromMilliseconds(hundredths * 10));
            }

            var tenths = ParseSubstringToInt(input, 4, 1);
            return TimeSpan.Zero.Add(TimeSpan.FromSeconds(wholeSeconds)).Add(TimeSpan.FromMilliseconds(tenths * 100));
        }

        private static bool? ParseIsClockRunning(string input)
        {
            ValidateInputLength(input, nameof(BasketballScoreboardModel.IsClockRunning), 116);
            switch (input[116])
            {
                case 'R':
                    return true;
                case 'S':
                    return false;
                default:
                    throw new ModelValidationException(
                        "Invalid ZalviMex message. Clock status value is invalid. Couldn't parse IsClockRunning");
            }
        }

        private static bool? ParseIsShotClockRunning(string input)
        {
            ValidateInputLength(input, nameof(BasketballScoreboardModel.IsShotClockRunning), 118);
            // A NUL or space at index 118 means there is no shot-clock status, which is reported
            // as null instead of an error.
            if (input[118] == '\0'
             || input[118] == ' ')
            {
                return null;
            }

            switch (input[118])
            {
                case 'R':
                    return true;
                case 'S':
                    return false;
                default:
                    throw new ModelValidationException(
                        "Invalid ZalviMex message. Clock status value is invalid. Couldn't parse IsShotClockRunning");
            }
        }

        private static int ParseSubstringToInt(string input, int positionFrom, int length)
        {
            return int.Parse(input.Substring(positionFrom, length));
        }

        private static void ValidateInputLength(string input, string propertyName, short characterPosition)
        {
            // The check requires Length > characterPosition, so reading input[characterPosition]
            // is in range afterwards.
            if (string.IsNullOrEmpty(input) || input.Length <= characterPosition)
            {
                throw new ModelValidationException(
                    "Invalid ZalviMex message. Input too short. Couldn't parse " + propertyName);
            }
        }
    }
}
