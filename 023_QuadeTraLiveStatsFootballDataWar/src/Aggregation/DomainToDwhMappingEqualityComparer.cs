/*
 * Compares mapping keys by domain id and mapping string, so that keys built separately from the
 * same pair count as one entry in a dictionary or set.
 */
namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    using System.Collections.Generic;

    public class DomainToDwhMappingEqualityComparer : IEqualityComparer<DomainToDwhMappingKey>
    {
        public int GetHashCode(DomainToDwhMappingKey key)
        {
            // Delegates to the key's own hash, which mixes the same two fields this comparer
            // checks, so equal keys hash alike.
            return key.GetHashCode();
        }

        public bool Equals(DomainToDwhMappingKey key1, DomainToDwhMappingKey key2)
        {
            if (key1 == null && key2 == null)
            {
                return true;
            }
            else if (key1 == null || key2 == null)
            {
                return false;
            }

            return key1.DomainId == key2.DomainId && key1.MappingKey == key2.MappingKey;
        }
    }
}
