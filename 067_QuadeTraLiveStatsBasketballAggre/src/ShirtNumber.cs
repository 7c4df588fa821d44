/*
 * A shirt number kept as trimmed text but compared and hashed by an integer key. As a result "7"
 * and "07" are equal, and "00" sorts before "0".
 */
using System;
using System.Globalization;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public sealed class ShirtNumber : IEquatable<ShirtNumber>, IComparable<ShirtNumber>
{
    private readonly int _sortableValue;

    public string Value { get; }

    public ShirtNumber(string value)
    {
        Value = value.Trim();

        // NumberStyles.None rejects signs, inner spaces and decimals, so any text that is not all
        // digits makes int.Parse throw a FormatException.
        _sortableValue = Value == "00" ? -1 : int.Parse(Value, NumberStyles.None, NumberFormatInfo.InvariantInfo);
    }

    public static implicit operator ShirtNumber(string value)
    {
        // Null or blank strings convert to null instead of throwing.
        return string.IsNullOrWhiteSpace(value) ? null : new ShirtNumber(value);
    }

    public bool Equals(ShirtNumber other)
    {
        return other != null && _sortableValue == other._sortableValue;
    }

    public int CompareTo(ShirtNumber other)
    {
        // A null other sorts after this instance.
        return other == null ? -1 : _sortableValue.CompareTo(other._sortableValue);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ShirtNumber);
    }

    public override int GetHashCode()
    {
        return _sortableValue.GetHashCode();
    }

    public override string ToString()
    {
        return Value;
    }
}
