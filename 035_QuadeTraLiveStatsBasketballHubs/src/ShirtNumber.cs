/*
 * Wraps a shirt number string and orders numbers numerically before free text. The constructor
 * trims the text and computes a sortable integer only for one- or two-character numbers without a
 * leading zero. The value 00 sorts lowest at -1, and blank sorts at int.MaxValue. CompareTo orders
 * by that integer when both sides have one and otherwise by invariant text, with numbered shirts
 * first. Equality compares the trimmed text.
 */
#nullable disable

namespace QuadeTra.LiveStats.Basketball.Hubs
{
    using System;
    using System.Globalization;

    internal sealed class ShirtNumber : IEquatable<ShirtNumber>, IComparable<ShirtNumber>
    {
        public static implicit operator ShirtNumber(string value)
        {
            return new ShirtNumber(value);
        }

        private readonly int? _sortableValue;

        public ShirtNumber()
            : this(null)
        {
        }

        public ShirtNumber(string value)
        {
            // Blank input leaves Value null and sorts after every parsed number, but before
            // unparsed text such as 07.
            if (String.IsNullOrWhiteSpace(value))
            {
                _sortableValue = int.MaxValue;
                return;
            }

            Value = value.Trim();

            // E.g. "7" gives 7, "23" gives 23 and "00" gives -1, while "07" and "123" get no
            // sortable value and are compared by text.
            switch (Value.Length)
            {
                case 1:
                    break;
                case 2:
                    if (Value[0] == '0')
                    {
                        // If we have 00 this is the lowest sort option
                        if (Value[1] == '0')
                        {
                            _sortableValue = -1;
                        }

                        return;
                    }

                    break;
                default:
                    return;
            }

            // NumberStyles.None rejects signs, so "-1" or "+5" stay unsortable.
            if (Int32.TryParse(Value, NumberStyles.None, NumberFormatInfo.InvariantInfo, out var sortableInt32))
            {
                _sortableValue = sortableInt32;
            }
        }

        public string Value { get; }

        public bool Equals(ShirtNumber other)
        {
            return other != null && this.Value == other.Value;
        }

        public int CompareTo(ShirtNumber other)
        {
            if (this == other)
            {
                return 0;
            }

            if (other == null)
            {
                return -1;
            }

            if (this._sortableValue.HasValue == other._sortableValue.HasValue)
            {
                return this._sortableValue.HasValue
                           ? this._sortableValue.Value.CompareTo(other._sortableValue.Value)
                           : String.Compare(this.Value, other.Value, StringComparison.InvariantCulture);
            }

            return this._sortableValue.HasValue ? -1 : 1;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ShirtNumber);
        }

        public override int GetHashCode()
        {
            // Equal Values always share a sortable integer, so the hash stays consistent with
            // Equals.
            return this._sortableValue.GetHashCode();
        }

        public override string ToString()
        {
            return this.Value;
        }
    }
}
