/*
 * Parses a GUID string without throwing: null, empty or unparsable input all give Guid.Empty.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Utilities
{
    public static class GuidUtils
    {
        public static Guid SafelyParseOrEmpty(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return Guid.Empty;
            }

            if (!Guid.TryParse(input, out Guid output))
            {
                return Guid.Empty;
            }

            return output;
        }
    }
}
