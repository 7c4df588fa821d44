/*
 * Extension methods that turn an ApplicationType into its underlying integer or a display name,
 * with a nullable overload that passes null through instead of a number.
 */
using System;
using QuadeTra.LiveStats.Configuration.Application;

namespace QuadeTra.LiveStats.Configuration.Extensions;

public static class ApplicationExtensions
{
    public static int? Id(this ApplicationType? value)
    {
        return value.HasValue ? value.Value.Id() : null;
    }

    public static int Id(this QuadeTra.LiveStats.Configuration.Application.ApplicationType value)
    {
        return (int)value;
    }

    public static string Name(this QuadeTra.LiveStats.Configuration.Application.ApplicationType value)
    {
        // Only LiveStats and Scoresheet have names; any other value, including an undefined
        // integer cast to the enum, throws ArgumentOutOfRangeException.
        return value switch
        {
            ApplicationType.LiveStats => "LiveStats",
            ApplicationType.Scoresheet => "Scoresheet",
            _ => throw new ArgumentOutOfRangeException(nameof(ApplicationType), "Application type is not supported"),
        };
    }
}
