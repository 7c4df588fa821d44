using System;

namespace QuadeTra.LiveStats.Utils.Extensions
{
    /// <summary>
    /// Utilities for handling conversions to GUIDs
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Do a safe conversion of a string to a GUID
        /// </summary>
        /// <param name="input">The input string to convert</param>
        /// <returns>If well-formed returns a GUID, otherwise returns an empty GUID</returns>
        public static Guid ToGuidOrEmpty(this string input)
        {
            // Null, empty and whitespace-only input give Guid.Empty without parsing.
            if (string.IsNullOrWhiteSpace(input))
            {
                return Guid.Empty;
            }

            // A malformed string gives the same Guid.Empty as whitespace, so callers cannot tell
            // the two apart from the result.
            if (Guid.TryParse(input, out Guid result) == false)
            {
                return Guid.Empty;
            }

            return result;
        }
    }
}
