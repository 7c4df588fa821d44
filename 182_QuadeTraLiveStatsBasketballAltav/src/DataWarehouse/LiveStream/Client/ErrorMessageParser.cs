/*
 * Turns a raw server error string into a typed LiveStreamError by trying a fixed chain of matchers
 * and falling back to UnknownError. Two matchers use case-insensitive regexes over the whole text.
 * The other three lowercase the text, strip spaces and search for a fragment. The first matcher to
 * return non-null wins, so the order in ParseError decides the type for a message that several
 * matchers accept.
 */
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Errors;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client
{
    internal class ErrorMessageParser
    {
        /// <summary>
        /// Each TryParse method returns null on no match, letting ?? move on to the next one. The
        /// final UnknownError means a returned result is never null.
        /// </summary>
        public static LiveStreamError ParseError(string errorMessage)
        {
            return TryParseInvalidMessageId(errorMessage)
                   ?? TryParseInvalidMessageFormat(errorMessage)
	               ?? TryParseTimeoutError(errorMessage)
	               ?? TryParseInvalidStreamKeyError(errorMessage)
	               ?? TryParseInvalidSystemClockError(errorMessage)
                   ?? new UnknownError(errorMessage);
        }

        private static LiveStreamError TryParseInvalidMessageFormat(string errorMessage)
        {
            // Singleline lets .*? span newlines, so the phrase may sit anywhere in a multi-line
            // message. \s* makes the gaps optional, so "messageformatisincorrect" matches too.
            var match = MatchPattern(errorMessage, @"\A.*?MESSAGE\s*FORMAT\s*IS\s*INCORRECT.*?\Z");
            
            if (!match.Success)
            {
                return null;
            }
            
            return new InvalidMessageFormatError(errorMessage);
        }

        private static LiveStreamError TryParseInvalidMessageId(string errorMessage)
        {
            // Both ids are lazy captures between fixed words. For example, "Invalid MessageId 12 :
            // expecting 11" gives group 1 = "12" and group 2 = "11".
            var match = MatchPattern(errorMessage, @"\A\s*INVALID\s*MESSAGEID\s*(.*?)\s*:\s*EXPECTING\s*(.*?)\s*\Z");
            
            if (match.Success)
            {
                // A capture that is not an integer makes int.Parse throw; the call does not fall
                // through to the later matchers.
                return new InvalidMessageIdError(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
            }
            
            return null;
        }

        private static LiveStreamError TryParseTimeoutError(string errorMessage)
        {
            // For example, "Time Out" becomes "timeout" and matches. Only spaces are removed, so a
            // tab or newline inside the word prevents a match.
            if (!MatchNoWhitespaceFragment(errorMessage, "timeout"))
            {
                return null;
            }
            
            return new TimeoutError();
        }

        private static LiveStreamError TryParseInvalidStreamKeyError(string errorMessage)
        {
            if (!MatchNoWhitespaceFragment(errorMessage, "invalidstreamkey"))
            {
                return null;
            }

            return new InvalidStreamKeyError();
        }
        
        private static LiveStreamError TryParseInvalidSystemClockError(string errorMessage)
        {
            if (!MatchNoWhitespaceFragment(errorMessage, "timestampmissingorerrortoolarge"))
            {
                return null;
            }
            
            return new InvalidSystemClockError();
        }
        
        private static Match MatchPattern(string text, string pattern)
        {
            // IgnoreCase with CultureInvariant makes upper-case patterns match any casing the same
            // way on every culture.
            return Regex.Match(text, pattern, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
        
        private static bool MatchNoWhitespaceFragment(string text, string fragment)
        {
            // Fragments must be passed lowercase and without spaces, or they can never be found in
            // the normalized text.
            return text.ToLowerInvariant().Replace(" ", "").Contains(fragment);
        }
    }
}
