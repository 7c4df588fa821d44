/*
 * Turns a fixed-position ZalviMex text message into a scoreboard model. Sport-specific subclasses
 * implement CreateInstance and call these shared helpers for the clock fields. Each helper first
 * calls ValidateInputLength for the highest index it reads, so a short or empty message raises
 * ModelValidationException rather than an index error. The clock value is read from characters 2
 * to 5, with the layout chosen by GetScoreboardClockType, while the clock status sits at character
 * 116.
 */
using System;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator
{
    public abstract class ScoreboardModelActivator<T> : IScoreboardModelActivator<T>
        where T : ScoreboardModelBase
    {
        public abstract T CreateInstance(string scoreboardInput);

        /// <summary>
        /// Matching is case-insensitive: 'r' or 'R' gives true, 's' or 'S' gives false, and
        /// anything else throws. Despite the nullable return type this method never returns null,
        /// and the input must be at least 117 characters.
        /// </summary>
        protected virtual bool? ParseIsClockRunning(string input)
        {
            const string propName = "IsClockRunning";
            const short characterPosition = 116;

            ValidateInputLength(input, propName, characterPosition);

            var scoreboardClockStatus = char.ToUpper(input[characterPosition]);

            bool isClockRunning;
            switch (scoreboardClockStatus)
            {
                case 'R':
                    isClockRunning = true;
                    break;
                case 'S':
                    isClockRunning = false;
                    break;
                default:
                    throw new ModelValidationException(
                        $"Invalid ZalviMex message. Clock status value is invalid. Couldn't parse {propName}");
            }

            return isClockRunning;
        }

        /// <summary>
        /// Requires at least 118 characters because GetScoreboardClockType inspects character 117.
        /// Example: "12" at 2-3 and "34" at 4-5 with ':' at 117 give 12:34. Without the colon, "05"
        /// and "37" give 5.37 s, or, with a non-digit at 5, "05" and "3" give 5.3 s.
        /// </summary>
        protected virtual TimeSpan ParseClock(string input)
        {
            const string propName = "Clock";
            const short characterPosition = 117;

            ValidateInputLength(input, propName, characterPosition);

            TimeSpan clock;
            var clockType = GetScoreboardClockType(input);

            switch (clockType)
            {
                case ScoreboardClockType.MinutesSeconds:
                    clock = GetTimeSpanMinutesClockFromInput(input);
                    break;
                case ScoreboardClockType.SecondsMilliseconds:
                    clock = GetTimeSpanSecondsClockFromInput(input, 2, 10);
                    break;
                case ScoreboardClockType.SecondsMillisecondsOneDigit:
                    clock = GetTimeSpanSecondsClockFromInput(input, 1, 100);
                    break;
                default:
                    // Reached only for a ScoreboardClockType value outside the three handled
                    // cases.
                    throw new ArgumentOutOfRangeException();
            }

            return clock;
        }

        /// <summary>
        /// Unparseable text such as "--" yields 0 instead of throwing, and int.TryParse also
        /// accepts surrounding spaces, so " 7" gives 7. Substring still throws if the range runs
        /// past the end.
        /// </summary>
        protected virtual int ParseSubstringToInt(string input, int positionFrom, int length)
        {
            return !int.TryParse(input.Substring(positionFrom, length), out var val)
                ? 0
                : val;
        }

        /// <summary>
        /// Seconds always come from characters 2-3. The fraction starts at 4, spans
        /// secondsDataLength digits and is scaled by digitMultiply into milliseconds: two digits
        /// are multiplied by 10 and one digit by 100.
        /// </summary>
        protected virtual TimeSpan GetTimeSpanSecondsClockFromInput(string input, int secondsDataLength,
            int digitMultiply)
        {
            return TimeSpan.Zero
                .Add(TimeSpan.FromSeconds(ParseSubstringToInt(input, 2, 2)))
                .Add(TimeSpan.FromMilliseconds(ParseSubstringToInt(input, 4, secondsDataLength) * digitMultiply));
        }

        protected virtual TimeSpan GetTimeSpanMinutesClockFromInput(string input)
        {
            return TimeSpan.Zero
                .Add(TimeSpan.FromMinutes(ParseSubstringToInt(input, 2, 2)))
                .Add(TimeSpan.FromSeconds(ParseSubstringToInt(input, 4, 2)));
        }

        /// <summary>
        /// A ':' at 117 means minutes and seconds; otherwise a digit at 5 means a two-digit
        /// fraction and anything else a one-digit fraction. Callers must have validated the length
        /// first.
        /// </summary>
        protected virtual ScoreboardClockType GetScoreboardClockType(string input)
        {
            if (input[117] == ':')
            {
                return ScoreboardClockType.MinutesSeconds;
            }

            return char.IsDigit(input[5])
                ? ScoreboardClockType.SecondsMilliseconds
                : ScoreboardClockType.SecondsMillisecondsOneDigit;
        }

        /// <summary>
        /// Static so the sport activators' static helpers can call it. A position equal to the
        /// length already fails, because the index must be strictly less than the length.
        /// </summary>
        protected static void ValidateInputLength(string input, string propertyName, short characterPosition)
        {
            if (string.IsNullOrEmpty(input) || input.Length <= characterPosition)
            {
                throw new ModelValidationException(
                    $"Invalid ZalviMex message. Input too short. Couldn't parse {propertyName}");
            }
        }
    }
}
