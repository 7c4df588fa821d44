/*
 * Argument checks that return silently on valid input and otherwise throw ArgumentNullException or
 * ArgumentException carrying the caller's parameter name. The string checks are layered: the
 * white-space check falls back to the empty check, which calls the null check first, so the most
 * specific exception is the one thrown.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared
{
    public static class Guard
    {
        public static void ArgumentNotEmptyOrWhiteSpace(string value, string argumentName)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            // Reached only for null, empty or white-space strings; null and empty throw inside
            // this call, so the next line sees only white-space.
            ArgumentNotEmpty(value, argumentName);

            throw new ArgumentException("Value consists of white-space characters only.", argumentName);
        }

        public static void ArgumentNotEmpty(string value, string argumentName)
        {
            ArgumentNotNull(value, argumentName);

            if (value.Length == 0)
            {
                throw new ArgumentException("Value is empty.", argumentName);
            }
        }

        public static void ArgumentNotEmpty<T>(T[] items, string argumentName)
        {
            ArgumentNotNull(items, argumentName);

            if (items.Length == 0)
            {
                throw new ArgumentException("Collection contains no items.", argumentName);
            }
        }

        public static void ArgumentNotNull(object value, string argumentName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentNotDefault<T>(T value, string argumentName)
        {
            // For reference types the default is null, so null throws ArgumentException here; for
            // int, 0 throws.
            if (EqualityComparer<T>.Default.Equals(value, default(T)))
            {
                throw new ArgumentException("Value is default.", argumentName);
            }
        }
    }
}
