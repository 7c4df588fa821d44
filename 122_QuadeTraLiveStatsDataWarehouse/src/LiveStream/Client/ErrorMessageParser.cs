/*
 * Maps a raw error text from the stream engine to a typed LiveStreamError. ParseError tries each
 * recognizer in a fixed order and returns the first non-null result, falling back to an
 * UnknownError that carries the original text. Two recognizers use case-insensitive regular
 * expressions; the other three lowercase the text, strip spaces and search for a fragment.
 */
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client
{
    public sealed class ErrorMessageParser
    {
        public static LiveStreamError ParseError(string errorMessage)
        {
            // Order matters: a text matching several recognizers takes the first, e.g. an invalid
            // message id text that also contains "timeout" is still reported as an invalid message
            // id.
            return TryParseInvalidMessageId(errorMessage) ??
                   TryParseInvalidMessageFormat(errorMessage) ??
                   TryParseTimeoutError(errorMessage) ??
                   TryParseInvalidStreamKeyError(errorMessage) ??
                   TryParseInvalidSystemClockError(errorMessage) ??
                   new UnknownError(errorMessage);
        }

        // Actual message "Timeout. Shutting down connection." but NoWhitespaceFragments allow to make search more flexible
        private static LiveStreamError? TryParseTimeoutError(string errorMessage) =>
            MatchNoWhitespaceFragment(errorMessage, "timeout") ? new TimeoutError() : null;

        // Actual message "Invalid Stream Key" but NoWhitespaceFragments allow to make search more flexible
        private static LiveStreamError? TryParseInvalidStreamKeyError(string errorMessage) =>
            MatchNoWhitespaceFragment(errorMessage, "invalidstreamkey") ? new InvalidStreamKeyError() : null;

        // Actual message "Timestamp missing or error too large" but NoWhitespaceFragments
        // allow to make search more flexible
        private static LiveStreamError? TryParseInvalidSystemClockError(string errorMessage) =>
            MatchNoWhitespaceFragment(errorMessage, "timestampmissingorerrortoolarge")
                ? new InvalidSystemClockError()
                : null;

        private static LiveStreamError? TryParseInvalidMessageFormat(string errorMessage)
        {
            var match = MatchPattern(errorMessage, @"\A.*?MESSAGE\s*FORMAT\s*IS\s*INCORRECT.*?\Z");
            return match.Success ? new InvalidMessageFormatError(errorMessage) : null;
        }

        private static LiveStreamError? TryParseInvalidMessageId(string errorMessage)
        {
            // Example: "Invalid MessageId 12 : expecting 10" captures 12 and 10. Int32.Parse
            // throws when a captured group is not an integer, so such input raises instead of
            // falling through to UnknownError.
            var match = MatchPattern(errorMessage, @"\A\s*INVALID\s*MESSAGEID\s*(.*?)\s*:\s*EXPECTING\s*(.*?)\s*\Z");
            return match.Success
                ? new InvalidMessageIdError(Int32.Parse(match.Groups[1].Value), Int32.Parse(match.Groups[2].Value))
                : null;
        }

        private static Match MatchPattern(string text, string pattern) =>
            Regex.Match(text, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        /// <summary>
        /// Only spaces are removed, not tabs or newlines, so "time\nout" does not match, while
        /// "Invalid Stream Key" becomes "invalidstreamkey".
        /// </summary>
        private static bool MatchNoWhitespaceFragment(string text, string fragment) =>
            text.ToLowerInvariant()
                .Replace(" ", "")
                .Contains(fragment);
    }
}
