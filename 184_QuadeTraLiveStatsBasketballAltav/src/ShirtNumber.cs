/*
 * Shirt number that sorts numerically where it can and as text otherwise. The constructor trims
 * the text and derives a sort key. "00" gives -1; a single digit, or a two-digit number not
 * starting with 0, gives its value; blank text gives int.MaxValue, placing it after every number;
 * anything else gets no key. CompareTo puts keyed values before unkeyed ones, compares keys as
 * numbers and compares unkeyed values with an invariant-culture string comparison. Equality
 * compares only the trimmed text.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    internal sealed class ShirtNumber : IEquatable<ShirtNumber>, IComparable<ShirtNumber>
    {
        public string Value { get; }

        /// <summary>
        /// Null means there is no numeric sort key, as for "05", "A" or "100".
        /// </summary>
        private readonly int? sortableValue;

        public ShirtNumber()
            : this(null)
        {
        }

        public ShirtNumber(string value)
        {
            // Blank input leaves Value null, so any two blank numbers are equal.
            if (string.IsNullOrWhiteSpace(value))
            {
                // null/empty/whitespace shirt numbers should be at the end
                sortableValue = int.MaxValue;
                return;
            }

            Value = value.Trim();

            switch (Value.Length)
            {
                case 1:
                    break;

                case 2:
                    if (Value[0] == '0')
                    {
                        if (Value[1] == '0')
                        {
                            // 00 should be first
                            sortableValue = -1;
                        }
                        return;
                    }
                    break;

                default:
                    return;
            }

            int number;
            // NumberStyles.None rejects signs and spaces. "7" gives 7, while "2A" fails to parse
            // and leaves no key.
            if (int.TryParse(Value, System.Globalization.NumberStyles.None, System.Globalization.NumberFormatInfo.InvariantInfo, out number))
            {
                sortableValue = number;
            }
        }

        public static implicit operator ShirtNumber(string value)
        {
            return new ShirtNumber(value);
        }

        public bool Equals(ShirtNumber other)
        {
            return other != null && Value == other.Value;
        }

        public int CompareTo(ShirtNumber other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other == null)
            {
                return -1;
            }

            if (sortableValue.HasValue == other.sortableValue.HasValue)
            {
                // For example, "8" against "10" compares 8 with 10, so "8" comes first; a string
                // comparison would put "10" first.
                return sortableValue.HasValue
                    ? sortableValue.GetValueOrDefault().CompareTo(other.sortableValue.GetValueOrDefault())
                    : string.Compare(Value, other.Value, StringComparison.InvariantCulture);
            }

            return sortableValue.HasValue ? -1 : 1;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ShirtNumber);
        }

        public override int GetHashCode()
        {
            // Equal Values always produce equal keys, so hashing the key agrees with Equals.
            return sortableValue.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
