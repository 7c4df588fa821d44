/*
 * Turns null, empty or whitespace-only strings into null and leaves others unchanged.
 */
namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    internal static class StringExtensions
    {
        public static string NonWhiteSpaceOrNull(this string s) => string.IsNullOrWhiteSpace(s) ? null : s;
    }
}
