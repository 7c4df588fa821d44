/*
 * Compares two read-only sets of attribute-aware entities, first as sets and then entity by entity
 * on their attributes. The public overload fixes the id type to int and forwards to the generic
 * private one, which matches entities by id through CompareTo.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Setup;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    internal static class EnumerableExtensions
    {
        public static bool CompareWithAttributes<TEntity>(this ReadOnlySet<TEntity> entities,
            ReadOnlySet<TEntity> otherEntities)
            where TEntity : AttributesAwareEntity<int>
        {
            return entities.CompareWithAttributes<TEntity, int>(otherEntities);
        }

        private static bool CompareWithAttributes<TEntity, TId>(this ReadOnlySet<TEntity> entities, ReadOnlySet<TEntity> otherEntities)
            where TEntity : AttributesAwareEntity<TId>
            where TId : IComparable
        {
            // Any difference under the set's != operator ends the check before any attributes are
            // examined.
            if (entities != otherEntities)
            {
                return false;
            }

            foreach (var entity in entities)
            {
                // First throws InvalidOperationException if no entity in otherEntities has an id
                // that compares equal.
                if (!otherEntities.First(e => e.Id.CompareTo(entity.Id) == 0).AreAttributesEqual(entity))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
