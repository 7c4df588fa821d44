/*
 * Shared parsing for raw scoreboard message strings. Subclasses implement CreateInstance and call
 * these protected helpers, which read fixed character positions. ParseIsClockRunning reads a
 * run/stop flag at index 116. ParseClock picks one of three clock layouts from the characters at
 * indices 117 and 5, then reads numeric fields starting at indices 2 and 4. ValidateInputLength
 * guards each fixed index and raises ModelValidationException when the message is too short to
 * reach it.
 */
using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex;
using LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator
{
    public abstract class ScoreboardModelActivator<T> : IScoreboardModelActivator<T>
        where T : ScoreboardModelBase
    {
        public abstract T CreateInstance(string scoreboardInput);

        protected virtual bool? ParseIsClockRunning(string input)
        {
            // The length must be at least 117 so that index 116 exists. The character is
            // upper-cased first, so 'r' and 's' parse the same as 'R' and 'S'.
            ValidateInputLength(input, nameof(ScoreboardModelBase.IsClockRunning), 116);
            var clockStatusChar = char.ToUpper(input[116]);

            switch (clockStatusChar)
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

        protected virtual TimeSpan ParseClock(string input)
        {
            // Only the length check for index 117 runs here. The reads at indices 2 to 5 rely on
            // that same check.
            ValidateInputLength(input, nameof(ScoreboardModelBase.Clock), 117);


            switch (GetScoreboardClockType(input))
            {
                case ScoreboardClockType.MinutesSeconds:
                    return GetTimeSpanMinutesClockFromInput(input);

                case ScoreboardClockType.SecondsMilliseconds:
                    // Two fraction digits count hundredths of a second: "07" becomes 7 × 10 = 70
                    // ms.
                    return GetTimeSpanSecondsClockFromInput(input, 2, 10);

                case ScoreboardClockType.SecondsMillisecondsOneDigit:
                    // One fraction digit counts tenths of a second: "7" becomes 7 × 100 = 700 ms.
                    return GetTimeSpanSecondsClockFromInput(input, 1, 100);

                default:
                    // Reached only if an override of GetScoreboardClockType returns a value
                    // outside the three enum members.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected virtual int ParseSubstringToInt(string input, int positionFrom, int length)
        {
            // int.Parse throws FormatException on non-digit text such as spaces, and Substring
            // throws when the range runs past the end. Neither is converted into
            // ModelValidationException.
            return int.Parse(input.Substring(positionFrom, length));
        }

        protected virtual TimeSpan GetTimeSpanSecondsClockFromInput(string input, int secondsDataLength, int digitMultiply)
        {
            var clock = TimeSpan.Zero;
            // Characters 2–3 give whole seconds and the digits from index 4 give the fraction. For
            // example, "..1234" with two fraction digits gives 12 s + 34 × 10 ms = 12.34 s.
            clock = clock.Add(TimeSpan.FromSeconds(ParseSubstringToInt(input, 2, 2)));
            return clock.Add(
                TimeSpan.FromMilliseconds(ParseSubstringToInt(input, 4, secondsDataLength) * digitMultiply));
        }

        protected virtual TimeSpan GetTimeSpanMinutesClockFromInput(string input)
        {
            var clock = TimeSpan.Zero;
            // Characters 2–3 are minutes and 4–5 are seconds, so "..0915" gives 9 min 15 s.
            clock = clock.Add(TimeSpan.FromMinutes(ParseSubstringToInt(input, 2, 2)));
            return clock.Add(TimeSpan.FromSeconds(ParseSubstringToInt(input, 4, 2)));
        }

        protected virtual ScoreboardClockType GetScoreboardClockType(string input)
        {
            // A colon at index 117 marks the minutes:seconds layout. This test runs first, so it
            // takes priority over the digit test below.
            if (input[117] == ':')
            {
                return ScoreboardClockType.MinutesSeconds;
            }

            // Otherwise, a non-digit at index 5 means only index 4 holds a fraction digit. A digit
            // there means two fraction digits.
            if (!char.IsDigit(input[5]))
            {
                return ScoreboardClockType.SecondsMillisecondsOneDigit;
            }

            return ScoreboardClockType.SecondsMilliseconds;
        }

        protected static void ValidateInputLength(string input, string propertyName, short characterPosition)
        {
            // characterPosition is a zero-based index, so the input must be strictly longer than
            // it. For example, position 116 needs at least 117 characters. Null or empty input
            // always fails.
            if (string.IsNullOrEmpty(input) || input.Length <= characterPosition)
            {
                throw new ModelValidationException("Invalid ZalviMex message. Input too short. Couldn't parse " +
                                                   propertyName);
            }
        }
    }

    public enum ScoreboardClockType
    {
        MinutesSeconds,
        SecondsMilliseconds,
        SecondsMillisecondsOneDigit
    }
}
