/*
 * Merges one string-keyed dictionary into another in place; a key already present is overwritten,
 * so the last merged value wins.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    public static class Extensions
    {
        public static void Add(this Dictionary<string, object> actual, Dictionary<string, object> valuesToAdd)
        {
            foreach (var pair in valuesToAdd)
            {
                actual[pair.Key] = pair.Value;
            }
        }
    }
}
