/*
 * Phase is an immutable value type for a game phase, identified by a positive number and a
 * PhaseType. Equality, hashing and the == operator all compare those two fields, so separately
 * built instances with the same number and type are interchangeable. CompareTo orders phases by
 * type first and by number within a type. The FirstHalf and PenaltyShootout properties build a new
 * instance on every read, so callers must compare them by value. PhaseExtensions relies on that
 * value equality.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases
{
    /// <summary>
    /// Class respresents a specific phase of a football game
    /// </summary>
    [DataContract]
    public class Phase : IEquatable<Phase>, IComparable<Phase>
    {
        public Phase(int number, PhaseType type)
        {
            // Phase numbers start at 1, so zero and negative numbers are rejected.
            if (number <= 0) throw new ArgumentOutOfRangeException(nameof(number));
            // A shootout has only a single phase, so Phase(2, Shootout) throws while Phase(1,
            // Shootout) is accepted.
            if (type == PhaseType.Shootout && number != 1) throw new ArgumentOutOfRangeException(nameof(number));
            Number = number;
            Type = type;
        }

        /// <summary>
        /// Phase Number
        /// </summary>
        [DataMember(Name = "number")]
        public int Number { get; }

        /// <summary>
        /// Phase Type
        /// </summary>
        [DataMember(Name = "type")]
        public PhaseType Type { get; }

        /// <summary>
        /// Gets first half phase
        /// </summary>
        public static Phase FirstHalf => new Phase(1, PhaseType.Regular);

        /// <summary>
        /// Gets penalty shootout phase
        /// </summary>
        public static Phase PenaltyShootout => new Phase(1, PhaseType.Shootout);

        #region Equality Members

        /// <summary>
        /// Compares two phases
        /// </summary>
        /// <param name="other">Another phase</param>
        public bool Equals(Phase other)
        {
            // Delegates to the == operator, so a null argument gives false and value equality
            // decides every other case.
            return this == other;
        }

        /// <inheritdoc />
        public int CompareTo(Phase other)
        {
            if (ReferenceEquals(this, other)) return 0;
            // A non-null phase sorts after null.
            if (ReferenceEquals(other, null)) return 1;

            if (Type == other.Type)
            {
                // Within one type, the lower number comes first and the result is clamped to -1, 0
                // or 1. For example, Phase(2, Regular) compared with Phase(1, Regular) gives
                // Math.Sign(1) = 1. Numbers are at least 1, so the subtraction cannot overflow.
                return Math.Sign(Number - other.Number);
            }

            // Phases of different types are ordered by PhaseType's underlying integer values,
            // whatever their numbers are.
            return Math.Sign((int) Type - (int) other.Type);
        }

        /// <summary>
        /// Compares two phases
        /// </summary>
        /// <param name="obj">Another phase</param>
        public override bool Equals(object obj)
        {
            // A non-Phase object becomes null through the as cast, so Equals returns false for it.
            return Equals(obj as Phase);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Both fields that equality uses feed the hash, so equal phases hash equally. The
                // unchecked block lets the multiplication wrap instead of throwing.
                return (Number * 397) ^ (int) Type;
            }
        }

        [SuppressMessage("ReSharper", "ReturnValueOfPureMethodIsNotUsed")]
        public static bool operator ==(Phase left, Phase right)
        {
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null)) return false;
            if (ReferenceEquals(right, null)) return false;

            // Field-by-field comparison is what makes two separately created phases equal.
            return left.Number == right.Number && left.Type == right.Type;
        }

        public static bool operator !=(Phase left, Phase right)
        {
            return !(left == right);
        }

        #endregion
    }

    public static class PhaseExtensions
    {
        /// <summary>
        /// This works even though Phase.FirstHalf is a fresh instance on every call, because ==
        /// compares by value. A null phase returns false.
        /// </summary>
        public static bool IsFirstHalf(this Phase phase) => phase == Phase.FirstHalf;
    }
}
