using System.Collections.ObjectModel;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models;

/// <summary>
/// The values a ruleset offers for a setting, in the order given.
/// </summary>
public sealed class AvailableValues<T> : ReadOnlyCollection<T>
{
    public AvailableValues(params T[] values) : base(values)
    {
    }
}

/// <summary>
/// A setting for which a ruleset offers exactly one value.
/// </summary>
public sealed class SingleAvailableValue<T> : ReadOnlyCollection<T>
{
    public SingleAvailableValue(T value) : base([value])
    {
    }
}
