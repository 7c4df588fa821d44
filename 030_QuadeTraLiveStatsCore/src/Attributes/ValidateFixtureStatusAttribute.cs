using System;

namespace QuadeTra.LiveStats.Core.Attributes
{
    /// <summary>
    /// Marks a command handler method with the fixture statuses it is meant for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ValidateFixtureStatusAttribute : Attribute
    {
        public ValidateFixtureStatusAttribute(params AllowedStatus[] allowedStatuses)
        {
            AllowedStatuses = allowedStatuses;
        }

        public AllowedStatus[] AllowedStatuses { get; }
    }
}
