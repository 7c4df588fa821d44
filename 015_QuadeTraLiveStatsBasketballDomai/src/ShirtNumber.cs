using System;
using System.Globalization;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// Represents a player's shirt number. Shirt numbers are sortable, with an extra internal value for players without numbers.
    /// </summary>
    internal sealed class ShirtNumber : IEquatable<ShirtNumber>, IComparable<ShirtNumber>
    {
        /// <summary>
        /// Null means the number is neither "00" nor a one- or two-digit plain number, so it sorts
        /// as text after every numeric value.
        /// </summary>
        private readonly int? _sortableValue;

        /// <summary>
        /// Value of the shirt number
        /// </summary>
        public string Value { get; }

        public ShirtNumber() : this(null)
        {
        }

        public ShirtNumber(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                // A missing number gets int.MaxValue so it sorts after all real numbers, while
                // Value stays null.
                _sortableValue = int.MaxValue;
                return;
            }

            Value = value.Trim();
            switch (Value.Length)
            {
                // "00" sorts before all other numbers, other numbers with a leading zero are sorted as text
                case 2 when Value[0] == '0':
                    // "00" sorts as -1, ahead of "0"; "01" to "09" keep a null sortable value and
                    // are compared as text, after "99".
                    if (Value[1] == '0')
                        _sortableValue = -1;
                    break;

                case 1:
                case 2:
                    // NumberStyles.None rejects signs and spaces, so "-1" or "+5" fall back to
                    // text sorting.
                    if (int.TryParse(Value, NumberStyles.None, NumberFormatInfo.InvariantInfo, out var shirtNumber))
                        _sortableValue = shirtNumber;
                    break;
            }
        }

        /// <summary>
        /// Checks whether a shirt number is valid
        /// </summary>
        public static bool IsValidShirtNumber(string value) => !string.IsNullOrEmpty(value) && value.Length <= 2 && int.TryParse(value, out var i) && i >= 0 && i <= 99;

        public static implicit operator ShirtNumber(string value) => new ShirtNumber(value);

        /// <summary>
        /// Equality uses the trimmed text, so "7" and "07" are different numbers even though both
        /// are shown as shirt numbers.
        /// </summary>
        public bool Equals(ShirtNumber other) => other != null && Value == other.Value;

        public int CompareTo(ShirtNumber other)
        {
            // same reference
            if (ReferenceEquals(this, other))
                return 0;

            // A null other sorts after this instance.
            if (other == null)
                return -1;

            if (_sortableValue.HasValue == other._sortableValue.HasValue)
                return _sortableValue.HasValue
                    ? _sortableValue.Value.CompareTo(other._sortableValue.Value)
                    : string.Compare(Value, other.Value, StringComparison.InvariantCulture);

            // A numeric value sorts before a text-only one.
            return _sortableValue.HasValue ? -1 : 1;
        }

        public override bool Equals(object obj) => Equals(obj as ShirtNumber);

        /// <summary>
        /// Hashing uses the sortable value, which agrees with Equals: equal text always gives the
        /// same sortable value.
        /// </summary>
        public override int GetHashCode() => _sortableValue.GetHashCode();

        public override string ToString() => Value ?? string.Empty;
    }
}
