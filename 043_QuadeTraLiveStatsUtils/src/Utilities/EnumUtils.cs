/*
 * Caches the names and values of an enum once per enum type in a dictionary that ignores case, and
 * parses strings against it by name only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuadeTra.LiveStats.Utils.Utilities
{
    public static class EnumUtils<TTarget>
        where TTarget : struct // Must be an enum, but C# does not support an enum constraint
    {
        public static IReadOnlyDictionary<string, TTarget> EnumValues { get; }
        public static string[] Names => EnumValues.Keys.ToArray();
        public static TTarget[] Values => EnumValues.Values.ToArray();

        /// <summary>
        /// Runs once per closed type; a TTarget that is not an enum throws here, so its first use
        /// surfaces a TypeInitializationException. Names that differ only in case collide under the
        /// comparer and fail the same way.
        /// </summary>
        static EnumUtils()
        {
            var typeInfo = typeof(TTarget).GetTypeInfo();
            if (typeInfo.IsEnum)
            {
                EnumValues = Enum.GetNames(typeof(TTarget))
                                 .ToDictionary(x => x, x => (TTarget)Enum.Parse(typeof(TTarget), x), StringComparer.OrdinalIgnoreCase);
                return;
            }

            throw new InvalidOperationException($"{typeof(TTarget).Name} must be an enumerated type.");
        }

        public static TTarget Parse(string value)
        {
            if (TryParse(value, out TTarget result))
            {
                return result;
            }

            throw new ArgumentOutOfRangeException(nameof(value), $"Cannot convert \"{value}\" to type {typeof(TTarget)}");
        }

        public static bool TryParse(string value, out TTarget output)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            // Lookup ignores case, so "red" finds a member named Red, but numeric strings such as
            // "1" are not names and fail.
            return EnumValues.TryGetValue(value, out output);
        }
    }
}
