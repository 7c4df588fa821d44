/*
 * Identifies a match phase by a positive number and a phase type, with value equality and an
 * ordering that ranks by type first and number second. A shootout phase is only valid as number 1.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Domain.State;

public class Phase : IEquatable<Phase>, IComparable<Phase>
{
    public Phase(int number, PhaseType type)
    {
        if (number <= 0)
            throw new ArgumentOutOfRangeException(nameof(number));
        if (type == PhaseType.Shootout && number != 1)
            throw new ArgumentOutOfRangeException(nameof(number));

        Number = number;
        Type = type;
    }

    public int Number { get; }
    public PhaseType Type { get; }

    /// <summary>
    /// Creates a new instance on every access; equality is by value, so comparisons still hold.
    /// </summary>
    public static Phase PenaltyShootout => new(1, PhaseType.Shootout);

    public bool Equals(Phase? other)
    {
        return this == other;
    }

    public int CompareTo(Phase other)
    {
        if (ReferenceEquals(this, other)) return 0;
        if (other is null) return 1;
        // Within one type the numbers decide: phase 2 against phase 1 gives 1.
        if (Type == other.Type) return Math.Sign(Number - other.Number);
        return Math.Sign((int)Type - (int)other.Type);
    }

    public override bool Equals(object? obj)
    {
        return obj is Phase phase && Equals(phase);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Combines the same two fields that == compares, so equal phases hash alike.
            return (Number * 397) ^ (int)Type;
        }
    }

    public static bool operator ==(Phase? left, Phase? right)
    {
        if (ReferenceEquals(left, right)) return true;
        if (left is null) return false;
        if (right is null) return false;
        return left.Number == right.Number && left.Type == right.Type;
    }

    public static bool operator !=(Phase? left, Phase? right)
    {
        return !(left == right);
    }
}
