/*
 * Wraps one category override so Rule can tell set from unset.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Models;

internal record RulePart<T>
{
    internal required T Value { get; init; }

    internal static RulePart<T> Create(T value) => new()
    {
        Value = value,
    };
}
