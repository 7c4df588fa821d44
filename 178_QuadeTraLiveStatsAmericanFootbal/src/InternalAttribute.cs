using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators
{
    /// <summary>
    /// Marks a type that stays inside the aggregators and is no part of the published contract; a
    /// marker only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InternalAttribute : Attribute
    {
    }
}
