/*
 * Argument checks that throw on failure: ArgumentNullException for null, ArgumentException for
 * default or empty values, and ArgumentOutOfRangeException with the offending value for bound
 * checks. The emptiness checks first delegate to ArgumentNotNull, so null input always reports as
 * null rather than empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Core
{
    public static class Guard
    {
        public static void ArgumentNotNull(object value, string argumentName)
        {
            if (value is null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentNotDefault<T>(T value, string argumentName)
        {
            // For reference types this rejects null; for value types it rejects the zero value,
            // such as 0 for int.
            if (EqualityComparer<T>.Default.Equals(value, default))
            {
                throw new ArgumentException("Value is default.", argumentName);
            }
        }

        public static void ArgumentNotEmpty(string value, string argumentName)
        {
            Guard.ArgumentNotNull(value, argumentName);

            if (value.Length == 0)
            {
                throw new ArgumentException("Value is empty.", argumentName);
            }
        }

        public static void ArgumentNotEmptyOrWhiteSpace(string value, string argumentName)
        {
            // Any non-white-space character passes; only null, empty or white-space-only strings
            // go on.
            if (!string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            // Lets null and "" raise their own null or empty errors, so only a string like "  "
            // reaches the white-space throw.
            Guard.ArgumentNotEmpty(value, argumentName);
            throw new ArgumentException("Value consists of white-space characters only.", argumentName);
        }

        public static void ArgumentNotEmpty<T>(T[] items, string argumentName)
        {
            Guard.ArgumentNotNull(items, argumentName);

            if (items.Length == 0)
            {
                throw new ArgumentException("Collection contains no items.", argumentName);
            }
        }

        /// <summary>
        /// An array picks the T[] overload and a List&lt;T&gt; picks the ICollection&lt;T&gt; one,
        /// so this one gets lazy sequences and other enumerables.
        /// </summary>
        public static void ArgumentNotEmpty<T>(IEnumerable<T> items, string argumentName)
        {
            Guard.ArgumentNotNull(items, argumentName);

            if (!Any(items))
            {
                throw new ArgumentException("Collection contains no items.", argumentName);
            }
        }

        public static void ArgumentNotEmpty<T>(ICollection<T> items, string argumentName)
        {
            Guard.ArgumentNotNull(items, argumentName);

            if (items.Count == 0)
            {
                throw new ArgumentException("Collection contains no items.", argumentName);
            }
        }

        public static void ArgumentGreaterThan<T>(T value, T lowerBound, string argumentName)
            where T : IComparable<T>
        {
            // The bound itself fails here: ArgumentGreaterThan(5, 5) throws, while
            // ArgumentGreaterOrEqual(5, 5) passes.
            if (Comparer<T>.Default.Compare(value, lowerBound) <= 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, $"Value must be greater than {lowerBound}.");
            }
        }

        public static void ArgumentGreaterOrEqual<T>(T value, T lowerBound, string argumentName)
            where T : IComparable<T>
        {
            if (Comparer<T>.Default.Compare(value, lowerBound) < 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, $"Value must be greater or equal to {lowerBound}.");
            }
        }

        public static void ArgumentLowerOrEqual<T>(T value, T upperBound, string argumentName)
            where T : IComparable<T>
        {
            if (Comparer<T>.Default.Compare(value, upperBound) > 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, $"Value must be lower or equal to {upperBound}.");
            }
        }

        public static void ArgumentLowerThan<T>(T value, T upperBound, string argumentName)
            where T : IComparable<T>
        {
            if (Comparer<T>.Default.Compare(value, upperBound) >= 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, $"Value must be lower than {upperBound}.");
            }
        }

        public static void ArgumentWithinRange<T>(T value, T lowerBound, T upperBound, string argumentName)
            where T : IComparable<T>
        {
            var comparer = Comparer<T>.Default;
            // Both ends are inclusive: with bounds 1 and 5, the values 1 and 5 pass and 6 throws.
            if (comparer.Compare(value, lowerBound) < 0 || comparer.Compare(value, upperBound) > 0)
            {
                throw new ArgumentOutOfRangeException(argumentName, value, $"Value must be within the [{lowerBound}; {upperBound}] range.");
            }
        }

        private static bool Any<T>(IEnumerable<T> items)
        {
            // A read-only collection answers from Count without enumerating; otherwise LINQ Any
            // reads at most one element, which a one-shot sequence cannot give back.
            if (items is IReadOnlyCollection<T> collection)
            {
                return collection.Count > 0;
            }

            return items.Any();
        }
    }
}
