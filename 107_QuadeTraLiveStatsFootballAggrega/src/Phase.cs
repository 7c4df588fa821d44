/*
 * Game phase identified by a phase type and a one-based number within that type, with value
 * equality and a total order. The constructor rejects numbers below one and any shootout number
 * other than one, so every instance, including the static ones, obeys these rules. Ordering
 * compares the type by its underlying enum value first and the number second. NextPhase builds the
 * following phase of the same type.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Aggregators
{
    [System.Diagnostics.DebuggerDisplay("{Number} - {Type}")]
    public sealed class Phase : IEquatable<Phase>, IComparable<Phase>
    {
        public Phase(int number, PhaseType type)
        {
            if (number <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(number));
            }

            // Only one shootout phase can exist, so calling NextPhase on PenaltyShootout throws
            // here.
            if (type == PhaseType.Shootout && number != 1)
            {
                throw new ArgumentOutOfRangeException(nameof(number));
            }

            Number = number;
            Type = type;
        }

        public int Number { get; }

        public PhaseType Type { get; }

        public static Phase FirstHalf { get; } = new Phase(1, PhaseType.Regular);

        public static Phase SecondHalf { get; } = new Phase(2, PhaseType.Regular);

        public static Phase FirstHalfOfExtraTime { get; } = new Phase(1, PhaseType.ExtraTime);

        public static Phase SecondHalfOfExtraTime { get; } = new Phase(2, PhaseType.ExtraTime);

        public static Phase PenaltyShootout { get; } = new Phase(1, PhaseType.Shootout);

        public bool Equals(Phase? other)
        {
            // Delegates to the == operator, which compares Number and Type rather than references.
            return this == other;
        }

        public int CompareTo(Phase? other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other is null)
            {
                return 1;
            }

            if (Type != other.Type)
            {
                // Type outranks number: any phase of a higher-valued type sorts after every phase
                // of a lower one, whatever its number.
                return Math.Sign((int)Type - (int)other.Type);
            }

            return Math.Sign(Number - other.Number);
        }

        public Phase NextPhase()
        {
            return new Phase(Number + 1, Type);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as Phase);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes Number and Type, so equal phases, which share both, hash alike. The
                // unchecked block lets the multiplication wrap instead of throwing.
                return (Number * 397) ^ (int)Type;
            }
        }

        public static bool operator ==(Phase? left, Phase? right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left is null)
            {
                return false;
            }

            if (right is null)
            {
                return false;
            }

            // Two separately built phases with the same number and type compare equal, e.g. new
            // Phase(2, PhaseType.Regular) == SecondHalf.
            return left.Number == right.Number && left.Type == right.Type;
        }

        public static bool operator !=(Phase? left, Phase? right)
        {
            return !(left == right);
        }

        public static bool operator <(Phase? left, Phase? right)
        {
            return left.CompareTo(right) < 0;
        }

        public static bool operator >(Phase? left, Phase? right)
        {
            return left.CompareTo(right) > 0;
        }

        public static bool operator <=(Phase? left, Phase? right)
        {
            return left.CompareTo(right) <= 0;
        }

        public static bool operator >=(Phase? left, Phase? right)
        {
            return left.CompareTo(right) >= 0;
        }
    }
}
