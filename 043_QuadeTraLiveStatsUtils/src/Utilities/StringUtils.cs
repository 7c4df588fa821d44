using System;

namespace QuadeTra.LiveStats.Utils.Utilities
{
    public static class StringUtils
    {
        /// <summary>
        /// Modifies a string to lowercase the initial character.
        /// Example input: "InitialUpper" returns "initialUpper"
        /// </summary>
        /// <param name="name">The string to modify.</param>
        public static string LowercaseInitial(string name)
        {
            // Null, empty or whitespace-only input gives an empty string, not null, so whitespace
            // is dropped too.
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            // Only the first char changes, using the invariant culture. A single character "A"
            // gives "a" because Substring(1) returns "".
            return $"{char.ToLowerInvariant(name[0])}{name.Substring(1)}";
        }
    }
}
