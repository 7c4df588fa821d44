/*
 * Declares a marker attribute for properties only, with an optional Section name that may stay
 * null.
 */
using System;

namespace QuadeTra.LiveStats.Configuration.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UseDefaultValueAttribute : Attribute
    {
        public string? Section { get; set; }
    }
}
