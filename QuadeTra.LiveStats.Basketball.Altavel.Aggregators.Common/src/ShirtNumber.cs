/*
 * Wraps a shirt number string. The trimmed text is kept for display, while equality, hashing and
 * ordering use a parsed integer in which "00" maps to -1.
 */
using System;
using System.Globalization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common
{
    /// <summary>
    /// A shirt number that sorts by its value, with "00" before "0".
    /// </summary>
    public sealed class ShirtNumber : IEquatable<ShirtNumber>, IComparable<ShirtNumber>
    {
        private readonly int sortableValue;

        public string Value { get; }

        public ShirtNumber(string value)
        {
            Value = value.Trim();
            // NumberStyles.None accepts digits only, so a sign or any non-digit makes int.Parse
            // throw. "07" and "7" both parse to 7 and count as equal.
            sortableValue = Value == "00" ? -1 : int.Parse(Value, NumberStyles.None, NumberFormatInfo.InvariantInfo);
        }

        public static implicit operator ShirtNumber(string value)
        {
            // A null or blank string converts to null instead of throwing.
            return string.IsNullOrWhiteSpace(value) ? null : new ShirtNumber(value);
        }

        public bool Equals(ShirtNumber other)
        {
            return other != null && sortableValue == other.sortableValue;
        }

        public int CompareTo(ShirtNumber other)
        {
            // A null other returns -1, which places this number before null.
            return other == null ? -1 : sortableValue.CompareTo(other.sortableValue);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ShirtNumber);
        }

        public override int GetHashCode()
        {
            return sortableValue.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
