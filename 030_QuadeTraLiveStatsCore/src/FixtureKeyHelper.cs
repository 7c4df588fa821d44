/*
 * A key matches when it is exactly 20 letters (a-z, A-Z) and digits with at least one letter.
 */
using System.Text.RegularExpressions;

namespace QuadeTra.LiveStats.Core
{
    public static class FixtureKeyHelper
    {
        public static bool MatchesLiveStreamKeyFormat(string key)
        {
            return !string.IsNullOrEmpty(key) && key.Length == 20 && Regex.Match(key, "^\\d*[a-zA-Z][a-zA-Z\\d]*$").Success;
        }
    }
}
