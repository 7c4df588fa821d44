/*
 * String helpers that add a prefix, a postfix or both, or apply a format function, only when the
 * input has text. Null or empty input is returned unchanged, so null stays null rather than
 * becoming empty.
 */
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class StringFormattingExtensions
    {
        public static string WithPrefixIfNotEmpty(this string value, string prefix)
        {
            return string.IsNullOrEmpty(value) ? value : prefix + value;
        }

        public static string WithPostfixIfNotEmpty(this string value, string postfix)
        {
            return string.IsNullOrEmpty(value) ? value : value + postfix;
        }

        public static string WithPrefixAndPostfixIfNotEmpty(this string value, string prefix, string postfix)
        {
            return string.IsNullOrEmpty(value) ? value : prefix + value + postfix;
        }

        public static string FormatIfNotNullOrEmpty(this string value, Func<string, string> format)
        {
            return !string.IsNullOrEmpty(value) ? format(value) : value;
        }
    }
}
