/*
 * Models an in-venue feed access record with a key hash, access levels and a row hash.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed
{
    public class InVenueFeedAccess
    {
        public Guid Id { get; set; }

        public string KeyHash { get; set; }

        public int[] AccessLevels { get; set; }

        public string RowHash { get; set; }
        /// <summary>
        /// For example, levels 1 and 3 give the Id, then KeyHash, then "[1,3]".
        /// </summary>
        public string RowString => $"{this.Id}{this.KeyHash}[{string.Join(",", this.AccessLevels)}]";
    }
}
