/*
 * Tests whether a string has the form of a fixture key; null or empty input returns false.
 */
using System.Text.RegularExpressions;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common
{
    public static class Validator
    {
        public static bool IsDwhFixtureKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                return false;

            // The key must be exactly 20 ASCII letters or digits with at least one letter, so
            // twenty digits alone fail.
            return key.Length == 20 && Regex.Match(key, "^\\d*[a-zA-Z][a-zA-Z\\d]*$").Success;
        }
    }
}
