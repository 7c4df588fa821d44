/*
 * Attribute that tags a member with a set of AccessLevel values, kept without duplicates.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers
{
    class AccessLevelAttribute : Attribute
    {
        public readonly HashSet<AccessLevel> Values;

        public AccessLevelAttribute(params AccessLevel[] types)
        {
            this.Values = new HashSet<AccessLevel>(types);
        }
    }
}
