/*
 * Base class for value-style equality: subclasses list their components in order, and Equals,
 * GetHashCode and the == and != operators all work from that list, so two instances of the same
 * runtime type are equal when every component matches in turn.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Core
{
    public abstract class Equatable
    {
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            // An exact runtime type match is needed, so a derived instance never equals a base
            // instance with the same components.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            var other = (Equatable)obj;
            return GetEqualityComponents().SequenceEqual(other.GetEqualityComponents());
        }

        public override int GetHashCode()
        {
            return CalculateHashCode(GetEqualityComponents());
        }

        protected abstract IEnumerable<object> GetEqualityComponents();

        protected static int CalculateHashCode<T>(IEnumerable<T> items)
        {
            unchecked
            {
                var hash = 17;
                foreach (var item in items)
                {
                    // Null components add 0; for example components (1, null) give 17*23+1 = 392,
                    // then 392*23+0 = 9016, with overflow allowed to wrap.
                    hash = hash * 23 + (item != null ? item.GetHashCode() : 0);
                }

                return hash;
            }
        }

        public static bool operator ==(Equatable first, Equatable second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            // Reached only when second is non-null, because two nulls were already caught by
            // ReferenceEquals.
            if (first is null)
            {
                return false;
            }

            return first.Equals(second);
        }

        public static bool operator !=(Equatable first, Equatable second)
        {
            return !(first == second);
        }
    }
}
